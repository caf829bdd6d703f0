/*
 * Button that empties the state-machine stack through FSMService when clicked.
 */
using UnityEngine;

namespace Brimedor.StateMachine
{
    public class ClearStack : AbstractButton
    {
        protected override void OnClick()
        {
            FSMService.ClearStack();
        }
    }
}
