/*
 * On OnDone, adds Amount to the apparent gold value in GameProgress as a delta.
 */
using UnityEngine;

public class GoldPickup : MonoBehaviour
{
    public int Amount { get; set; }

    public void OnDone()
    {
        GameProgress.Instance.Gold.UpdateApparentValueDelta(Amount);
    }
}
