/*
 * Shows a premium transfer-market player in a popup and lets the user sign them for tokens.
 * OnViewWillAppear wires the three buttons, reads the player from the payload into
 * _premiumTransferMarketPlayer, then fills every label from that player's data;
 * OnViewWillDisappear removes the same handlers. Signing goes through the HirePremiumPlayer signal
 * with success and failure callbacks. The success path records the purchase, closes this popup,
 * opens the confirmation view and announces the purchase. While the task_buy_player task is
 * active, the price is replaced by a free label and hiring skips the token check.
 */
using System;
using TMPro;
using UnityEngine;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    /// <summary>
    /// Mediator for the popup showing the details of a premium transfer market player.
    /// </summary>
    public class TransferPremiumDetailMediator : Mediator<TransferPremiumDetailView>
    {
        /// <summary>
        /// Set only from the payload. It stays null when the payload is missing or of another type,
        /// and then UpdatePlayerDetail draws nothing.
        /// </summary>
        private PremiumTransferMarketPlayer _premiumTransferMarketPlayer;

        [Inject]
        public ITrackingService trackingService { get; set; }

        [Inject]
        public IPremiumTransferMarket PremiumTransferMarket { get; set; }

        [Inject]
        public IStarRatingRenderer starRatingRenderer { get; set; }

        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public IEconomyModel economyModel { get; set; }

        [Inject]
        public IAssetsCache assetCache { get; set; }

        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        [Inject]
        public PlayerPurchaseSucceededSignal PlayerPurchaseSucceeded { get; set; }

        [Inject]
        public HirePremiumMarketPlayerSignal HirePremiumPlayer { get; set; }

        [Inject]
        public IJerseyModel JerseyModel { get; set; }

        [Inject]
        public IPromptUtil PromptUtil { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            // Listeners added here are removed in OnViewWillDisappear, so reopening the popup
            // never stacks duplicate handlers on the same buttons.
            view.closeButton.onClick.AddListener(OnCloseClick);
            view.compareButton.onClick.AddListener(OnCompareClick);
            view.hireButton.onClick.AddListener(OnHirePlayer);
            // SetPremiumItem must run before UpdatePlayerDetail, because UpdatePlayerDetail reads
            // the field it sets.
            SetPremiumItem();
            UpdatePlayerDetail();
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            view.closeButton.onClick.RemoveListener(OnCloseClick);
            view.compareButton.onClick.RemoveListener(OnCompareClick);
            view.hireButton.onClick.RemoveListener(OnHirePlayer);
        }

        public override void UpdateLocalization()
        {
            view.compareButtonLabel.text = localization.GetText("transfer_market_player_details_compare", new object[0]);
            view.closeButtonLabel.text = localization.GetText("button_close", new object[0]);
            view.hireButtonLabel.text = localization.GetText("sign", new object[0]);
            view.statsElelemnt.UpdateLocalization(localization);
        }

        private void SetPremiumItem()
        {
            if (payload != null)
            {
                // The as cast yields null for a payload of any other type rather than throwing.
                _premiumTransferMarketPlayer = payload as PremiumTransferMarketPlayer;
            }
        }

        private void UpdatePlayerDetail()
        {
            if (_premiumTransferMarketPlayer == null)
            {
                return;
            }

            TeamPlayerData playerData = _premiumTransferMarketPlayer.PlayerData;

            view.statsElelemnt.UpdateWithPlayeData(playerData);
            view.playerName.text = playerData.lastName;
            view.age.text = localization.GetText("player_age", new object[] { playerData.ageData.age });
            view.headerPosition.text = playerData.position.ToString();
            // Constants.ColorForType is indexed by position, so every position shown needs an
            // entry there. The same colour also tints the long-name background below.
            view.headerPositionIcon.color = Constants.ColorForType[playerData.position];

            view.mainPlayerName.text = playerData.lastName;
            // The key is built from the enum name, so each position needs its own pos_full_ entry
            // in the localization data.
            view.positionLongName.text = localization.GetText("pos_full_" + playerData.position, new object[0]);
            view.positionLongNameBG.color = Constants.ColorForType[playerData.position];
            starRatingRenderer.Render(view.mainQualityIcon, playerData, false);
            view.PlayerJerseyImage.sprite = JerseyModel.GetRandomJersey(playerData.fullName, true);

            // Both the free label and the token price are filled on every update; UpdatePlayerCost
            // then decides which of them is visible.
            view.freeCostLabel.text = LocalizationService.GetText("premium_bidding_free_player", new object[0]);
            view.hireButtonCost.text = _premiumTransferMarketPlayer.PriceInTokens.ToString();
            view.priceContainerCost.text = _premiumTransferMarketPlayer.PriceInTokens.ToString();
            UpdatePlayerCost();

            if (playerData.specialAbility.HasAbility())
            {
                // The icon is looked up by the ability type name. If none is found, the view still
                // shows the area but keeps its previous sprite.
                Sprite abilityIcon = assetCache.GetSpriteByName(playerData.specialAbility.type);
                view.UpdateWithSpecialAbilityIcon(abilityIcon);
                // The header text is followed by the ability name wrapped in TextMeshPro rich-text
                // bold tags. The name and description keys are both built by appending the ability
                // type.
                view.specialAbilityName.text = localization.GetText("specialability_header", new object[0])
                    + "<b>" + localization.GetText("specialability_name_" + playerData.specialAbility.type, new object[0]) + "</b>";
                view.specialAbilityDescription.text = localization.GetText("specialability_description_" + playerData.specialAbility.type, new object[0]);
            }
            else
            {
                view.HideSpecialAbility();
            }
        }

        private void UpdatePlayerCost()
        {
            // Example: with the buy task active, both price containers are hidden and only
            // freeCostLabel shows; with it inactive, the reverse.
            bool isBuyTaskActive = TaskManager.IsTaskActive(TaskType.task_buy_player);
            view.PriceContainer.gameObject.SetActive(!isBuyTaskActive);
            view.ButtonPriceContainer.gameObject.SetActive(!isBuyTaskActive);
            view.freeCostLabel.gameObject.SetActive(isBuyTaskActive);
        }

        private void OnHirePlayer()
        {
            // The task state is checked again at click time rather than reusing the state shown
            // when the popup opened.
            bool isBuyTaskActive = TaskManager.IsTaskActive(TaskType.task_buy_player);

            // Hiring proceeds when the tokens cover PriceInTokens or the buy task is active.
            // Otherwise no signal is sent and the insufficient-tokens purchase prompt opens
            // instead.
            if (economyModel.CanSpendToken(_premiumTransferMarketPlayer.PriceInTokens) || isBuyTaskActive)
            {
                // The signal receives a success callback and a failure callback, and nothing below
                // runs until one of them is invoked.
                HirePremiumPlayer.Dispatch(_premiumTransferMarketPlayer.PlayerData, () =>
                {
                    PremiumTransferMarket.BuyPlayer(_premiumTransferMarketPlayer);
                    trackingService.TrackHire(_premiumTransferMarketPlayer);
                    // The popup closes before the confirmation view opens. PlayerPurchaseSucceeded
                    // is dispatched last, after the market has recorded the purchase and it has
                    // been tracked.
                    ViewManager.CloseView(this, null, CloseType.Ok);
                    ViewManager.OpenView(ViewType.player_purchase_confirm);
                    PlayerPurchaseSucceeded.Dispatch(_premiumTransferMarketPlayer);
                }, (Exception error) =>
                {
                    // On failure the popup also closes, and the exception's message is handed to
                    // the failure modal as its payload.
                    ViewManager.CloseView(this, null, CloseType.Ok);
                    ViewManager.OpenView(ViewType.modal_failure, (object)error.Message);
                });
            }
            else
            {
                PromptUtil.ShowPurchasePrompt(EconomyType.tokens, InsufficientFundsType.sign_premium_player, (Action)null);
            }
        }

        private void OnCloseClick()
        {
            ViewManager.CloseView(this, null, CloseType.Ok);
        }

        private void OnCompareClick()
        {
            // The compare view opens with this popup left open and receives the same player object
            // as its payload.
            ViewManager.OpenView(ViewType.transfer_compare, (object)_premiumTransferMarketPlayer);
        }
    }
}
