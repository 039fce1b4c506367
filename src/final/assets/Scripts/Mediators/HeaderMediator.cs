/*
 * Keeps the top header bar in sync with the models. OnRegister subscribes to balance, card and
 * unopened-card events and to the view-type change signal. It fills the labels once right away and
 * wires each currency button to open the shop for its economy type. OnViewDidUnload removes the
 * same model and signal subscriptions, so later model changes no longer write to this view. A
 * view-type change sets the header title and icon.
 */
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.UI.Util;

namespace Alsanor.RoadToGlory.Mediators
{
    public class HeaderMediator : Alsanor.Strange.Mediators.Mediator<HeaderView>
    {
        #region Inject Properties

        [Inject]
        public IEconomyModel EconomyModel { get; set; }

        [Inject]
        public ICardModel CardModel { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public ILocalizationHelper LocalizationHelper { get; set; }

        [Inject]
        public IAssetNameHelper AssetNameHelper { get; set; }

        [Inject]
        public IAssetsCache AssetsCache { get; set; }

        [Inject]
        public IBigNumbersUtil BigNumbersUtil { get; set; }

        [Inject]
        public IUnopenedCardsModel UnopenedCardsModel { get; set; }

        [Inject]
        public OpenShopSignal OpenShopSignal { get; set; }

        #endregion Inject Properties

        #region Strange Lifecycle

        public override void OnRegister()
        {
            // Each view-type change updates the header title and icon.
            ChangeViewTypeInTopBar.AddListener(OnViewTypeChange);
            EconomyModel.OnBalanceChanged += UpdateEconomyLabel;
            CardModel.OnCardsChanged += UpdateCardLabel;
            // Both events refresh the same card label, because the count combines owned and
            // unopened cards.
            UnopenedCardsModel.OnAddedCardsToUncover += UpdateCardLabel;
            // The events fire only on later changes, so the labels are filled once here.
            UpdateEconomyLabel();
            UpdateCardLabel();
            // Each lambda fixes the economy type its button opens in the shop.
            view.CoinsButton.onClick.AddListener(() => DispatchOpenShop(EconomyType.coins));
            view.CardsButton.onClick.AddListener(() => DispatchOpenShop(EconomyType.training_cards));
            view.ConditionButton.onClick.AddListener(() => DispatchOpenShop(EconomyType.resting_tokens));
            view.InjuryButton.onClick.AddListener(() => DispatchOpenShop(EconomyType.healing_tokens));
            view.TokensButton.onClick.AddListener(() => DispatchOpenShop(EconomyType.tokens));
        }

        public override void OnViewDidUnload()
        {
            ChangeViewTypeInTopBar.RemoveListener(OnViewTypeChange);
            EconomyModel.OnBalanceChanged -= UpdateEconomyLabel;
            CardModel.OnCardsChanged -= UpdateCardLabel;
            UnopenedCardsModel.OnAddedCardsToUncover -= UpdateCardLabel;
        }

        #endregion Strange Lifecycle

        #region Private Methods

        private void OnViewTypeChange(ViewType type)
        {
            // The header text key and the icon name are both derived from the same view type.
            var key = LocalizationHelper.GetHeaderKeyForViewType(type);
            view.CurrentViewHeaderLabel.text = localization.GetText(key);
            var iconString = AssetNameHelper.GetIconForViewType(type);
            view.CurrentViewIcon.sprite = AssetsCache.GetSpriteByName(iconString);
        }

        private void UpdateEconomyLabel()
        {
            // Coins go through BigNumbersUtil.Humanize first; the other balances use {0:n0}, which
            // adds culture group separators with no decimals, e.g. 12345 becomes "12,345" under a
            // comma-grouping culture.
            view.CoinsLabel.text = string.Format("{0:n0}", BigNumbersUtil.Humanize(EconomyModel.coins));
            view.TokensLabel.text = string.Format("{0:n0}", EconomyModel.token);
            view.ConditionLabel.text = string.Format("{0:n0}", EconomyModel.restingTokens);
            view.InjuryLabel.text = string.Format("{0:n0}", EconomyModel.healingTokens);
        }

        private void UpdateCardLabel()
        {
            // Sums owned cards and cards still waiting to be uncovered; e.g. 10 owned and 3
            // waiting shows "13".
            view.CardsLabel.text = (CardModel.AmountOfAllCards() + UnopenedCardsModel.CardsToUncover.Count).ToString();
        }

        private void DispatchOpenShop(EconomyType type)
        {
            // Only EconomyType is set, so InsufficientFundsType keeps its default.
            OpenShopSignal.Dispatch(new OpenShopPayload { EconomyType = type });
        }

        #endregion Private Methods
    }
}
