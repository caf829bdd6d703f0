/*
 * Fires a UnityEvent set up in the Inspector once each time the chosen key is released, checked
 * every frame.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class KeyCodeEventTrigger : MonoBehaviour
{
    [SerializeField]
    private KeyCode keyCode;

    [SerializeField]
    private UnityEvent trigger = new UnityEvent();

    public void Update()
    {
        if(Input.GetKeyUp(keyCode))
        {
            trigger.Invoke();
        }
    }
}
