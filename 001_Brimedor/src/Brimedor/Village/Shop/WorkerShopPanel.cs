/*
 * Sells a worker through a state dialog. On open it asks the Offers singleton for offers at this
 * dialog's Location, keeps the first one and shows its price on the currency button. Pressing the
 * button buys that offer, and on success the state machine steps back one entry in its stack.
 */
using System.Linq;
using Polyglot;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Village.Shop
{
  public class WorkerShopPanel : StateDialogSingleton<WorkerShopPanel>
  {
    [SerializeField]
    private LocalizedText screenTitle;

    [SerializeField]
    private CurrencyButtonContent button;

    private Offer offer;

    protected override void Initialize()
    {
      base.Initialize();

      screenTitle.Key = "WORKERSHOP_TITLE";
      button.SetListener(OnPurchaseWorker);
    }

    protected override void Open()
    {
      base.Open();

      Singleton<Offers>.Instance.Find(Location, delegate(System.Collections.Generic.List<Offer> offers)
      {
        if (offers == null || offers.Count <= 0)
        {
          return;
        }

        offer = offers.First();
        button.UpdateButton(offer.Price, true);
      });
    }

    private void OnPurchaseWorker()
    {
      // offer stays null until Find delivers a non-empty list, so presses before then do nothing.
      if (offer != null)
      {
        Offers.Purchase(offer, SuccessAndClose);
      }
    }

    private void SuccessAndClose()
    {
      Brimedor.StateMachine.FSMService.GoBackInStack();
    }
  }
}
