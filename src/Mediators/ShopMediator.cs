using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Economy.Payment;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class ShopMediator : Mediator<ShopView>
    {
        [Inject]
        public IProductItemCellProvider ProductItemCellProvider { get; set; }

        [Inject]
        public ILocalizationHelper LocalizationHelper { get; set; }

        [Inject]
        public IShopPurchaseFactory ShopPurchaseFactory { get; set; }

        [Inject]
        public IEconomyModel EconomyModel { get; set; }

        [Inject]
        public IPromptUtil PromptUtil { get; set; }

        [Inject]
        public PurchaseProductSignal PurchaseProductSignal { get; set; }

        [Inject]
        public IPaymentService PaymentService { get; set; }

        private ShopMediatorPayload ShopPayload
        {
            get { return (ShopMediatorPayload)payload; }
        }

        public override void OnRegister()
        {
            view.CloseButton.onClick.AddListener(OnCloseClicked);
        }

        public override void OnRemove()
        {
            view.CloseButton.onClick.RemoveListener(OnCloseClicked);
            base.OnRemove();
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            view.Title.text = localization.GetText(LocalizationHelper.GetShopHeaderKey(ShopPayload.EconomyType));
            view.CloseButton.GetLabel().text = localization.GetText("button_close");

            ProductItemCellProvider.ReturnAssets();
            ProductItemCellProvider.ProductType = ShopPayload.EconomyType;
            foreach (var pair in ProductItemCellProvider.Pairs)
            {
                var product = pair.Value;
                ((UnityEngine.RectTransform)pair.Key.transform).SetParentAndReset(view.ProductContainer);
                pair.Key.BuyButton.onClick.AddListener(() => OnBuyClicked(product));
            }
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            ProductItemCellProvider.ReturnAssets();
        }

        private void OnBuyClicked(IProduct product)
        {
            if (product.CostType != EconomyType.store && !EconomyModel.CanSpendAmountOfType((int)product.Cost, product.CostType))
            {
                PromptUtil.ShowPurchasePrompt(product.CostType, InsufficientFundsType.shop_purchase);
                return;
            }
            var shopPurchase = ShopPurchaseFactory.Create(product.Id, ShopPayload.InsufficientFundsType, ShopPayload.FromView);
            if (product.CostType == EconomyType.store)
            {
                // Real money goes through the store, during the onboarding as after it (as PurchaseProduct does).
                PaymentService.InitiatePurchase(shopPurchase);
                return;
            }
            // PurchaseSuccess shows the result and the header the new balance: nothing more to do here.
            PurchaseProductSignal.Dispatch(shopPurchase, () => { });
        }

        private void OnCloseClicked()
        {
            ViewManager.CloseView(this, null, CloseType.Cancel);
        }
    }
}
