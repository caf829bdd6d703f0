/*
 * On OnDone, adds Amount to the stage's apparent Mojo value as a delta.
 */
using UnityEngine;

public class FoodPickup : MonoBehaviour
{
    public int Amount { get; set; }

    public void OnDone()
    {
        Stage.Instance.Mojo.UpdateApparentValueDelta(Amount);
    }
}
