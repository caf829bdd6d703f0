/*
 * Shows the content of a back button only while the state machine stack holds more than one entry
 * and its top entry matches the configured state. A click steps back through that stack.
 */
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine;

public class ArmySelectionBackButton : AbstractButton
{
    [SerializeField] private GameObject content;
    [SerializeField] private FSMState fsmState;

    public override void Awake()
    {
        base.Awake();
        if (content != null)
        {
            // The listener is registered only when content is assigned, so ActivateContent can use
            // content without a null check. fsmState must be assigned, because its FSM is read
            // here.
            FSMService.AddStateChangedListener(ActivateContent, fsmState.FSM);
        }
    }

    private void ActivateContent(FSMDesc fsmDesc, StateDesc stateDesc)
    {
        var active = FSMStack.Count > 1;
        if (active)
        {
            var entry = FSMStack.Peek();
            active = entry?.FSMState != null && entry.FSMState.Is(fsmState.FSM, fsmState.State);
        }
        content.SetActive(active);
    }

    protected override void OnClick()
    {
        FSMService.GoBackInStack();
    }
}                          
