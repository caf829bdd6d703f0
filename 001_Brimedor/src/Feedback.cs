/*
 * Offers an OnClick handler for UI buttons, and its body does nothing.
 */
using UnityEngine;

public class Feedback : MonoBehaviour
{
    public void OnClick()
    {
    }
}
