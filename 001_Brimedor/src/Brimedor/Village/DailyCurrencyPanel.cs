/*
 * Shows the daily gem amount on a single button and hides the close button at setup; clicking
 * collects the daily gems and moves the state machine to the configured off state.
 */
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Village
{
    public class DailyCurrencyPanel : StateDialogSingleton<DailyCurrencyPanel>
    {
        [SerializeField] CurrencyButtonContent button;
        [SerializeField] StateMachine.FSMState offState;

        protected override void Initialize()
        {
            base.Initialize();
            CloseButton.SetActive(false);
        }

        protected override void Open()
        {
            button.UpdateButton(Currency.Gems, DailyGems.Amount, true);
            button.SetListener(OnButtonClick);
            base.Open();
        }

        void OnButtonClick()
        {
            DailyGems.Collect();
            StateMachine.FSMService.Go(offState);
        }

    }
}
