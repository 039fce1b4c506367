/*
 * Drives the popup for one auctioned player. On appear it takes the player from the payload,
 * subscribes to that player's bid, status and round events and to the market's vanished event,
 * fills the labels, and registers with the tick engine so the countdown refreshes. Handlers
 * rebuild the bidder cells, which come from an asset pool, and call
 * UpdateBidButtonAndCurrentStateInfo to refresh the cost, status text, status image and auction
 * button. Auction-button clicks either dispatch a bid or close the popup and dispatch a won or
 * lost signal. On disappear it unsubscribes, stops ticking and returns the cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Alsanor.Strange.Mediators;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UI.Transfer;
using Alsanor.RoadToGlory.UI.Transfer.BiddingDetails;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Mediators
{
    public class TransferDetailMediator : Mediator<TransferDetailView>, ITickable
    {
        [Inject]
        public IBiddingTransferMarket BiddingTransferMarket { get; set; }

        [Inject]
        public IStarRatingRenderer StarRatingRenderer { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public IEmblemDataModel EmblemDataModel { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public ITickEngine TickEngine { get; set; }

        [Inject]
        public IAssetPool AssetPool { get; set; }

        [Inject]
        public IPromptUtil PromptUtil { get; set; }

        [Inject]
        public LostBiddingSignal LostBiddingSignal { get; set; }

        [Inject]
        public WonBiddingSignal WonBiddingSignal { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        [Inject]
        public DisplayTooltipSignal DisplayTooltipSignal { get; set; }

        [Inject]
        public ITransferDetailTutorial TransferDetailTutorial { get; set; }

        [Inject]
        public BidOnPlayerSignal BidOnPlayerSignal { get; set; }

        [Inject]
        public IAuctionButtonRenderer AuctionButtonRenderer { get; set; }

        /// <summary>
        /// The player shown, taken from the payload; every handler reads it.
        /// </summary>
        private BiddingTransferMarketPlayer _biddingTransferMarketPlayer;

        /// <summary>
        /// Tracks the bidder cells created for this showing; HandleBidsUpdated searches it by team
        /// id so that no second cell is added for the same team.
        /// </summary>
        private List<BiddingTransferPlayerDetailsBidderCell> _cells = new List<BiddingTransferPlayerDetailsBidderCell>();

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            _cells.Clear();
            // Must run before AddListeners and the Update calls, since they all dereference the
            // stored player.
            StorePayloadAsBiddingTransferMarketPlayer ();
            AddListeners();
            UpdatePlayerDetail();
            ShowCurrentRoundBids();
            UpdateCurrentRound();
            UpdateTimeLabel();
            view.closeButton.onClick.AddListener(OnCloseClick);
            view.AuctionButton.GetComponent<TapListener>().OnTapped += HandleTapped;
            // Registers for ticks so that Tick keeps the countdown label current; this is undone
            // on disappear or when bidding ends.
            TickEngine.Add(this, 1f);
            
            // The compare button is interactable only if the user's team has players of this
            // player's position.
            var userTeams = UserTeam.TeamFilteredByType(_biddingTransferMarketPlayer.PlayerData.position);
            view.compareButton.SetInteractable(userTeams.Count > 0);
            // The tutorial is offered only when IsFTUE returns false.
            if (!UserController.IsFTUE()) 
            {
                TransferDetailTutorial.ShowTutorial(view, _biddingTransferMarketPlayer);    
            }

            // Runs last so that cost, status and button match the final state;
            // ShowCurrentRoundBids makes no refresh of its own when there are no bids or the
            // player is not in_auction.
            UpdateBidButtonAndCurrentStateInfo();
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();

            _cells.Clear();
            RemoveListeners();
            RemoveTickEngine();
            view.closeButton.onClick.RemoveListener(OnCloseClick);
            // Hands every child of view.Bidders back to the pool, so the next showing starts with
            // an empty list.
            ReturnBidderCellsToPool();
        }

        public override void UpdateLocalization()
        {
            view.statsElement.UpdateLocalization(localization);
            view.compareButtonLabel.text = localization.GetText("transfer_market_player_details_compare");
            view.closeButtonLabel.text = localization.GetText("button_close");
            view.nextOfferLabel.text = localization.GetText ("transfer_market_next_offer");
        }

        public void Tick(float delta, float totalDuration)
        {
            // Called by the tick engine; only the remaining-time label changes per tick.
            UpdateTimeLabel();
        }

        private void ReturnBidderCellsToPool()
        {
            // Children are first copied to a list, so returning cells to the pool, which may
            // reparent them, does not change the hierarchy while it is being enumerated.
            var cells = new List<GameObject>();
            foreach (Transform cell in view.Bidders.transform)
                cells.Add(cell.gameObject);
            foreach (var cell in cells)
                AssetPool.ReturnToPool(cell);
            _cells.Clear();
        }

        private void RemoveTickEngine()
        {
            TickEngine.RemoveAll(this);
        }

        private void StorePayloadAsBiddingTransferMarketPlayer()
        {
            // The as cast leaves the field null if the payload is of some other type.
            _biddingTransferMarketPlayer = payload as BiddingTransferMarketPlayer;
        }

        private void UpdateCurrentRound()
        {
            // The round header is shown only while in_auction and is passed CurrentRound minus
            // one; for example, CurrentRound 3 displays 2. Any other state shows the initial-round
            // text.
            view.currentRoundLabel.text = _biddingTransferMarketPlayer.State == AuctionState.in_auction
                ? localization.GetText("transfer_market_round_header",
                    _biddingTransferMarketPlayer.CurrentRound - 1)
                : localization.GetText ("transfer_market_initial_round");
        }

        private void HandleTapped()
        {
            // The tooltip appears only when the button is not interactable and IsInFuture returns
            // true for ExpiresAt with a TimeSpan.MaxValue window. Interactable taps are left to
            // the button's own click event.
            if (view.AuctionButton.Interactable)
                return;
            bool biddingHasEnded = TimeUtil.IsInFuture(_biddingTransferMarketPlayer.ExpiresAt, TimeSpan.MaxValue);
            if (!biddingHasEnded)
                return;
            TooltipConfiguration configuration = new TooltipConfiguration("transfer_market_tooltip_already_bid", view.AuctionButton.transform, new Vector2(0, 1.5f), 3f);
            DisplayTooltipSignal.Dispatch(configuration);
        }

        private void UpdateBidButtonAndCurrentStateInfo()
        {
            // The shared refresh used by the handlers: next-bid cost, then the status header and
            // image, then the auction button, which the renderer draws from the player's state.
            SetCurrentCoinCost();
            UpdateStatusText();
            AuctionButtonRenderer.RenderAuctionDetailsButton (view.AuctionButton, _biddingTransferMarketPlayer);
        }

        private void ShowCurrentRoundBids()
        {
            // Outside in_auction the bidder list is left untouched.
            if(_biddingTransferMarketPlayer.State != AuctionState.in_auction)
                return;

            // Clears existing cells before rebuilding, so that a bid is not shown twice.
            ReturnBidderCellsToPool();

            foreach (var bid in _biddingTransferMarketPlayer.AuctionBids)
            {
                AddBidCell(bid);
                // Refreshes after each bid; with several bids, the final call reflects the full
                // list.
                UpdateBidButtonAndCurrentStateInfo();
            }
        }

        private void SetCurrentCoinCost()
        {
            // N0 formats with group separators and no decimals; for example, 12500 becomes 12,500
            // in an English culture.
            view.nextOfferCostLabel.text = _biddingTransferMarketPlayer.NextBidInCoins.ToString("N0");
        }

        private void UpdatePlayerDetail()
        {
            var playerData = _biddingTransferMarketPlayer.PlayerData;
            view.statsElement.UpdateWithPlayeData(playerData);
            view.headerPlayerName.text = playerData.lastName;
            view.mainPlayerName.text = playerData.lastName;

            view.headerAge.text = localization.GetText("player_age", playerData.ageData.age);

            view.headerPosition.text = playerData.position.ToString();
            view.headerPositionIcon.color = Constants.ColorForType[playerData.position];

            // The long-name key is built by appending the position's enum name to pos_full_.
            view.mainPositionLongName.text = localization.GetText ("pos_full_" + playerData.position);
            view.mainPositionIcon.color = Constants.ColorForType[playerData.position];

            StarRatingRenderer.Render(view.mainStarRating, playerData, false);
        }

        private void UpdateTimeLabel()
        {
            // Formatting is delegated to the player, which is given the current time from
            // TimeUtil.
            view.timeRemaining.text = _biddingTransferMarketPlayer.RemainFormattedBiddingTime(TimeUtil.CurrentTime);
        }

        private void AddBidCell(AuctionBid bid)
        {
            CreateBidderCell(bid);
            // Scrolls to the top, where the newest cell sits.
            view.NavigateToTopBidderInHistory();
        }
        
        private void CreateBidderCell(AuctionBid bid)
        {
            var gameObject = AssetPool.GetFromPool("Transfer/BiddingTransferPlayerDetailsBidderCell");
            gameObject.transform.SetParent (view.Bidders.transform);
            // As first sibling, each new cell sits at the top of the vertical layout, so the most
            // recently added bid is listed first.
            gameObject.transform.SetAsFirstSibling();
            // Reset after reparenting, because SetParent keeps the world scale by default, which
            // can change the local scale.
            gameObject.transform.localScale = Vector3.one;
            gameObject.gameObject.name = "BidderTeam-" + bid.TeamId;
            var bidderCell = gameObject.GetComponent<BiddingTransferPlayerDetailsBidderCell>();
            var teamIcon =  EmblemDataModel.GetEmblem(bid.Emblem);
            // The last argument marks the user's own bid, matching TeamId against userID without
            // regard to case.
            bidderCell.Setup (bid, teamIcon, bid.TeamId.EqualsIgnoreCase(UserController.userID));
            _cells.Add(bidderCell);
        }

        private void AddListeners()
        {
            // Every subscription made here is undone in RemoveListeners.
            BiddingTransferMarket.OnBiddingTransferMarketPlayerVanished += HandlePlayerVanished;
            _biddingTransferMarketPlayer.OnBidsUpdated += HandleBidsUpdated;
            _biddingTransferMarketPlayer.OnStatusUpdated += HandleStatusUpdated;
            _biddingTransferMarketPlayer.OnCurrentRoundChanged += HandleCurrentRoundChanged;
            view.AuctionButton.OnAuctionButtonClicked += HandleAuctionButtonClicked;
            view.InfoButton.onClick.AddListener(OnInfoButtonClick);
            view.compareButton.onClick.AddListener(OnCompareClick);

        }

        private void OnInfoButtonClick()
        {
            ViewManager.OpenView(ViewType.transfer_bidding_rules);
        }

        private void HandlePlayerVanished(BiddingTransferMarketPlayer vanishedPlayer)
        {
            // The market raises this event for any player; only the one shown here matters.
            bool playerVanished = _biddingTransferMarketPlayer.Equals(vanishedPlayer);
            if (!playerVanished)
                return;

            UpdateBidButtonAndCurrentStateInfo();
            // Disabling comes after the render call, so it is the last change applied to the
            // button.
            DisableJoinAuctionForPlayer();
        }

        private void DisableJoinAuctionForPlayer()
        {
            AuctionButtonRenderer.DisableJoinAuction(view.AuctionButton);
        }

        private void RemoveListeners()
        {
            BiddingTransferMarket.OnBiddingTransferMarketPlayerVanished -= HandlePlayerVanished;
            view.InfoButton.onClick.RemoveListener(OnInfoButtonClick);
            _biddingTransferMarketPlayer.OnCurrentRoundChanged -= HandleCurrentRoundChanged;
            _biddingTransferMarketPlayer.OnStatusUpdated -= HandleStatusUpdated;
            view.compareButton.onClick.RemoveListener(OnCompareClick);
            _biddingTransferMarketPlayer.OnBidsUpdated -= HandleBidsUpdated;
            view.AuctionButton.OnAuctionButtonClicked -= HandleAuctionButtonClicked;
        }

        private void HandleBidsUpdated(BiddingTransferMarketPlayer player)
        {
            SetCurrentCoinCost();

            // An empty bid list clears every cell.
            if (player.AuctionBids.Count == 0)
            {
                ReturnBidderCellsToPool();
            }
            else
            {
                // Adds only bids whose TeamId exactly matches no existing cell (case-sensitive).
                // Cells for teams already present are neither updated nor removed here.
                player.AuctionBids.ForEach(bid =>
                {
                    var bidderExists = _cells.FirstOrDefault(x => string.Equals(x.AuctionBid.TeamId, bid.TeamId)) != null;
                    if (bidderExists)
                        return;
                    
                    AddBidCell(bid);
                    UpdateBidButtonAndCurrentStateInfo();
                });
            }
        }

        private void OnCloseClick()
        {
            ViewManager.CloseView(this);
        }

        private void HandleStatusUpdated(BiddingTransferMarketPlayer biddingTransferMarketPlayer)
        {
            // Once bidding has ended, ticking stops so the countdown freezes, and the round label
            // switches to the timed-out text.
            if (biddingTransferMarketPlayer.HasBiddingReachedAnEnd)
            {
                RemoveTickEngine();
                ClearCurrentRoundText();
            }
            else
            {
                UpdateCurrentRound();
            }

            UpdateBidButtonAndCurrentStateInfo();
        }

        private void ClearCurrentRoundText()
        {
            view.currentRoundLabel.text = localization.GetText("transfer_market_timedout");
        }

        private void HandleCurrentRoundChanged(BiddingTransferMarketPlayer player)
        {
            // Reads the stored player rather than the argument; the preparing text also shows
            // CurrentRound minus one.
            int currentRound = _biddingTransferMarketPlayer.CurrentRound;
            view.PreparingRoundText.text = localization.GetText("transfer_market_preparing_round", currentRound - 1);

            // The round label, the cleared bidder list and the refresh are applied only when the
            // Start overlay animation invokes its callback.
            view.RoundStartOverlayAnimator.TriggerWithCallback("Start", () =>
            {
                UpdateCurrentRound();
                ReturnBidderCellsToPool();
                UpdateBidButtonAndCurrentStateInfo();
            });
        }

        private void HandleAuctionButtonClicked()
        {
            // not_participating and in_auction both place a bid. A won or lost auction closes the
            // popup before dispatching its signal with an empty callback. in_lobby and any other
            // state do nothing.
            switch (_biddingTransferMarketPlayer.State)
            {
                case AuctionState.not_participating:
                    MakeBid();
                    break;
                case AuctionState.in_auction:
                    MakeBid();
                    break;
                case AuctionState.auction_won:
                    OnCloseClick();
                    WonBiddingSignal.Dispatch(_biddingTransferMarketPlayer, () => { });
                    break;
                case AuctionState.auction_loss:
                    OnCloseClick();
                    LostBiddingSignal.Dispatch(_biddingTransferMarketPlayer, () => { });
                    break;
            }
        }

        private void MakeBid()
        {
            // The first callback is empty; the second receives the currency status and opens a
            // purchase prompt for any status other than Affordable.
            BidOnPlayerSignal.Dispatch(_biddingTransferMarketPlayer, () => { }, CurrencyStatus =>
            {
                if (CurrencyStatus != CurrencyStatus.Affordable)
                {
                    PromptUtil.ShowPurchasePrompt(CurrencyStatus, InsufficientFundsType.bid_auction_player);
                }
            });
        }

        private void OnCompareClick()
        {
            // Rechecks the condition that enabled the compare button; with no matching players, a
            // failure modal shows the localized message instead.
            var userTeams = UserTeam.TeamFilteredByType(_biddingTransferMarketPlayer.PlayerData.position);
            if (userTeams.Count > 0)
            {
                ViewManager.OpenView(ViewType.transfer_compare, _biddingTransferMarketPlayer);
            }
            else
            {
                var message = LocalizationService.GetText("transfer_market_compare_not_available");
                ViewManager.OpenView(ViewType.modal_failure, message);
            }
        }

        private void UpdateStatusText()
        {
            // One key drives both the header text and the view's status-image lookup.
            var statusKey = StatusKeyForCurrentState;
            view.BiddingStatusHeaderLabel.text = localization.GetText(statusKey);
            view.UpdateStatusImage(statusKey);
        }

        private string StatusKeyForCurrentState
        {
            get
            {
                string statusKey;
                switch (_biddingTransferMarketPlayer.State)
                {
                    case AuctionState.not_participating:
                        statusKey = "transfer_market_pay_to_enter";
                        break;
                    case AuctionState.in_lobby:
                        statusKey = "transfer_market_initial_round_qualified";
                        break;
                    case AuctionState.in_auction:
                        // Round 1 reports the initial-qualified key whether or not the user leads.
                        if (_biddingTransferMarketPlayer.CurrentRound == 1)
                        {
                            statusKey = "transfer_market_initial_round_qualified";
                        }
                        else if (IsUserLeading)
                        {
                            // A leader with at least two bids in the list gets the
                            // multiple-bidders key; with one bid it gets transfer_market_leading.
                            statusKey = _biddingTransferMarketPlayer.AuctionBids.Count >= 2
                                ? "transfer_market_leading_multiple_bidders"
                                : "transfer_market_leading";
                        }
                        else
                        {
                            // When the user is not leading, the key is qualified if any bid in the
                            // current list belongs to the user (case-insensitive), and
                            // not-qualified otherwise.
                            var isUserInCurrentTier = _biddingTransferMarketPlayer.AuctionBids.FirstOrDefault(bid => bid.TeamId.EqualsIgnoreCase(UserController.userID)) != null;
                            statusKey = isUserInCurrentTier ? "transfer_market_qualified" : "transfer_market_status_not_qualified";
                        }
                        break;
                    case AuctionState.auction_won:
                        statusKey = "transfer_market_won";
                        break;
                    case AuctionState.auction_loss:
                        // Zero ReclaimTokens gives the plain lost key; any other value gives the
                        // reclaim key.
                        statusKey = _biddingTransferMarketPlayer.ReclaimTokens == 0 ? "transfer_market_lost" : "transfer_market_lost_reclaim";  
                           break;
                    default:
                        // Any state not listed above throws, and the exception propagates out of
                        // UpdateStatusText.
                        throw new ArgumentOutOfRangeException();
                }
                return statusKey;
            }
        }

        private bool IsUserLeading
        {
            get
            {
                // A case-insensitive comparison of the user's id with the player's
                // CurrentLeaderId.
                return UserController.userID.EqualsIgnoreCase(_biddingTransferMarketPlayer.CurrentLeaderId);
            }
        }
    }
}
