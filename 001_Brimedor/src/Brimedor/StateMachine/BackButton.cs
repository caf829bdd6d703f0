using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.StateMachine
{
    public class BackButton : AbstractButton
    {
        [SerializeField]
        GameObject content;
        
        public FSMState FSMState { get; set; }
        
        [UsedImplicitly] public void Start()
        {
            if (content != null)
            {
                FSMService.AddStateChangedListener(ActivateContent, this.FSMState != null ? this.FSMState.FSM : null);
            }
        }

        void ActivateContent(FSMDesc fsmDesc, StateDesc stateDesc)
        {
            var show = FSMStack.Count > 1;
            if (show)
            {
                #if DEV
                if (FSMStack.Count > 2)
                {
                    var prev = Get<FSMState>(FSMStack[1]);
                    var next = Get<FSMState>(FSMStack[2]);
                    if (prev.IsReturnState)
                    {
                        Log.Warn("FSM.UI",
                                 "Warning: " + next.Name +
                                 " should perhaps be a return state of " +
                                 prev.Name + " please discuss");
                    }
                    else if (next.IsReturnState)
                    {
                        Log.Warn("FSM.UI",
                                 "Warning: " + next.Name + " can return to " +
                                 prev.Name + " please add to return tracking"
                        );
                    }
                }
                #endif
            }
            
            content.SetActive(show);
        }

        protected override void OnClick()
        {
            FSMService.GoBackInStack();
        }

        public void UpdateLayer(int layer)
        {
            content.layer = layer;
        }

        public void SetActive(bool b)
        {
            content.SetActive(b);
        }
    }
}
