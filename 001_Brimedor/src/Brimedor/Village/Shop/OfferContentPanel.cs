/*
 * Fills one shop offer slot with an icon, a localized line and a gem cost. The slot can show one
 * of three kinds of content: an upgrade level, a currency fill-up or a worker. Each public
 * UpdateLayout overload hides the slot through the canvas group alpha when it has nothing to show.
 * Otherwise it picks a sprite and a text key and passes them to the private UpdateLayout, which
 * writes them to the UI. That shared step always hides the amount row, so only the cost label
 * shows a number.
 */
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.Shop
{
    [System.Serializable]
    public class OfferContentPanel : ContentPanel
    {
        public OfferContentPanel() {}

        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private Image image;
        [SerializeField] private LocalizedText text;
        [SerializeField] private GameObject textContent;
        [SerializeField] private IntLabel amount;
        [SerializeField] private GameObject amountContent;
        [SerializeField] private IntLabel cost;

        public CanvasGroup CanvasGroup
        {
            get { return canvasGroup; }
            set { canvasGroup = value; }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        public LocalizedText Text
        {
            get { return text; }
            set { text = value; }
        }

        public IntLabel Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        public IntLabel Cost
        {
            get { return cost; }
            set { cost = value; }
        }

        public void UpdateLayout(DbOfferUpgrade dbOfferUpgrade)
        {
            // Alpha 0 hides the slot but keeps it in the layout. VillageShopPanel counts visible
            // slots by alpha > 0, so this value decides that count.
            CanvasGroup.alpha = dbOfferUpgrade != null ? 1 : 0;
            if (dbOfferUpgrade == null) return;
            
            // The enum name of the upgrade id is the key for Upgrades.UpgradeRule. The localized
            // upgrade name then becomes the parameter of the OFFER_PLUS_ONE_X_LEVEL text.
            var upgradeName = System.Enum.GetName(typeof(UpgradeId), dbOfferUpgrade._id);
            var upgradeRule = Upgrades.UpgradeRule(upgradeName);
            var textKey = "OFFER_PLUS_ONE_X_LEVEL";
            // If no "UpgradeLevel" sprite is registered, the image gets a null sprite instead of
            // throwing.
            var namedSprite = ShopSpriteRegistry.FindByName("UpgradeLevel");
            UpdateLayout(namedSprite != null ? namedSprite.Sprite : null, dbOfferUpgrade.GemValue, textKey,
                Localization.Get(upgradeRule.NameLocalizationKey));
        }

        public string NameLocalizationKey(Currency currency)
        {
            switch (currency)
            {
                case Currency.Gold:
                    return "OFFER_FILL_UP_GOLD";
                case Currency.Supply:
                    return "OFFER_FILL_UP_SUPPLY";
                case Currency.Gems:
                    return "OFFER_FILL_UP_GEMS";
                default:
                    return "OFFER_NOT_AVAILABLE";
            }
        }

        public void UpdateLayout(CurrencyValue currency, int fullCost)
        {
            CanvasGroup.alpha = currency.IsValid() ? 1 : 0;
            if (!currency.IsValid()) return;
            // A null parameter makes the shared step set the text by key alone, with no
            // substitution.
            UpdateLayout(CurrencyIcon(currency.Type), fullCost, NameLocalizationKey(currency.Type), null);
        }

        /// <summary>
        /// Only Gold and Supply have icons here; Gems and any other value give a null sprite.
        /// </summary>
        private static Sprite CurrencyIcon(Currency currency)
        {
            switch (currency)
            {
                case Currency.Gold: return ShopSpriteRegistry.ResourceGold.Sprite;
                case Currency.Supply: return ShopSpriteRegistry.ResourceSupply.Sprite;
                default: return null;
            }
        }
        
        public void UpdateLayout(bool worker, int fullCost)
        {
            CanvasGroup.alpha = worker ? 1 : 0;
            if (!worker) return;
            UpdateLayout(ShopSpriteRegistry.ResourceWorkers.Sprite, fullCost, "OFFER_PLUS_ONE_WORKER", null);
        }

        private void UpdateLayout(Sprite sprite, int fullCost, string textKey, object parameter)
        {
            Image.sprite = sprite;
            // A null or empty key hides the text row. The key-or-parameter branch below runs only
            // when the row is active.
            textContent.SetActive(!string.IsNullOrEmpty(textKey));
            if (textContent.activeSelf)
            {
                if (parameter == null)
                {
                    Text.Key = textKey;
                }
                else
                {
                    Text.UpdateLayout(textKey, parameter);
                }
                
            }
            amountContent.SetActive(false);
            Cost.Value = fullCost;
        }
    }
}
