/*
 * Prompts the user to buy a currency they lack. The PurchasePromptPayload names the economy type.
 * On each appear the title, description and buy texts are localized with that economy's localized
 * name as an argument, and the large economy icon is loaded. The button listeners are added once
 * in OnRegister. Confirm closes the popup and then either runs the payload's custom action or
 * opens the shop. Cancel only closes.
 */
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Tracking;

namespace Alsanor.RoadToGlory.Mediators
{
    /// <summary>
    /// Mediator for <see cref="ModalPurchasePromptView"/>
    /// </summary>
    public class ModalPurchasePromptMediator : Alsanor.Strange.Mediators.Mediator<ModalPurchasePromptView>
    {
        #region Properties and Fields

        [Inject]
        public ILocalizationHelper LocalizationHelper { get; set; }

        [Inject]
        public IAssetsCache AssetsCache { get; set; }

        [Inject]
        public IAssetNameHelper AssetNameHelper { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public OpenShopSignal OpenShopSignal { get; set; }

        /// <summary>
        /// A direct cast, so a payload of another type makes this property throw.
        /// </summary>
        private PurchasePromptPayload purchasePromptPayload
        {
            get { return (PurchasePromptPayload)payload; }
        }

        #endregion Properties and Fields

        #region Strange Lifecycle

        public override Alsanor.Strange.Mediators.MediatorType MediatorType
        {
            get { return Alsanor.Strange.Mediators.MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            UpdateMessage();
        }

        public override void OnRegister()
        {
            view.confirmButton.onClick.AddListener(DispatchOpenShop);
            view.cancelButton.onClick.AddListener(CloseView);
        }

        #endregion Strange Lifecycle

        #region Private Methods

        private void UpdateMessage()
        {
            // The localized economy name is inserted into the title, description and button texts
            // that follow.
            var economyName = localization.GetText(LocalizationHelper.GetEconomyNameKey(purchasePromptPayload.EconomyType));
            var title = localization.GetText("prompt_missing_economy_title", economyName);
            var description = localization.GetText("prompt_missing_economy", economyName);
            var buyText = localization.GetText("prompt_missing_economy_button", economyName);
            var closeText = localization.GetText("button_close");

            view.title.text = title;
            view.description.text = description;
            view.buyText.text = buyText;
            view.closeText.text = closeText;
            // The sprite is looked up in the assets cache by the large-icon name for the payload's
            // economy type.
            view.currency.sprite = AssetsCache.GetSpriteByName(AssetNameHelper.GetEconomyIconLargeName(purchasePromptPayload.EconomyType));
        }

        private void DispatchOpenShop()
        {
            // Closes first, then still reads the payload to decide what to do next.
            ViewManager.CloseView(this, null, View.CloseType.Ok);

            // Dispatch custom action
            if (purchasePromptPayload.customOnConfirmAction != null)
            {
                purchasePromptPayload.customOnConfirmAction();
            }
            // Or the default one - Open the shop
            else
            {
                // Without a custom action, the shop opens on the same economy type and carries the
                // insufficient-funds type along.
                OpenShopSignal.Dispatch(new OpenShopPayload{ EconomyType = purchasePromptPayload.EconomyType, InsufficientFundsType = purchasePromptPayload.InsufficientFundsType });
            }
        }

        /// <summary>
        /// Cancel path: closes with CloseType.Ok, the same close type used by confirm.
        /// </summary>
        private void CloseView()
        {
            ViewManager.CloseView(this, null, View.CloseType.Ok);
        }

        #endregion Private Methods
    }
}
