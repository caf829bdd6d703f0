/*
 * Shop entry whose purchase callback steps back in the state stack and plays the gem-spend sound.
 */
namespace Brimedor.Village.UI
{
    public class WorkerShopEntry : ShopEntry
    {
        protected override void OnClick()
        {
            Offers.Purchase(Offer, WorkerBought);
        }

        private void WorkerBought()
        {
            Brimedor.StateMachine.FSMService.GoBackInStack();
            Sound.Instance.PlaySpendGems();
        }
    }
}
