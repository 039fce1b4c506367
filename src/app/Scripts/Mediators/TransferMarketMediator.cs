/*
 * Drives the transfer market screen, which has a bidding list of auction players and a premium
 * scouting list, keeping pooled row cells in step with the market models while the view is shown.
 * OnViewWillAppear subscribes to view controls, market events and signals, builds both lists,
 * applies the initial time sort and registers with the tick engine; OnViewWillDisappear undoes
 * each of those and returns every cell to the asset pool. Each tick refreshes the premium expiry,
 * the bidding timers and the refresh label. _biddingCells is the shared model of the bidding rows:
 * SortList reorders it and mirrors that order into the UI sibling indices. UpdateFilterList is
 * handed to child views as a callback so the bidding list is rebuilt and re-sorted after filter,
 * squad or detail screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using JetBrains.Annotations;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Model;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Localization;

namespace Alsanor.RoadToGlory.Mediators
{
    public class TransferMarketMediator : Strange.Mediators.Mediator<TransferMarketView>, ITickable
    {
        [Inject, UsedImplicitly]
        public IUserTeam UserTeam { get; set; }

        [Inject, UsedImplicitly]
        public IAssetPool AssetPool { get; set; }

        [Inject, UsedImplicitly]
        public IStarRatingRenderer StarRatingRenderer { get; set; }

        [Inject, UsedImplicitly]
        public ITimeUtil TimeUtil { get; set; }

        [Inject, UsedImplicitly]
        public ITrackingService TrackingService { get; set; }

        [Inject, UsedImplicitly]
        public IEconomyModel EconomyModel { get; set; }

        [Inject, UsedImplicitly]
        public GetPremiumMarketPlayersSignal GetPremiumPlayers { get; set; }

        [Inject, UsedImplicitly]
        public IAssetsCache AssetCache { get; set; }

        [Inject, UsedImplicitly]
        public IUserController UserController { get; set; }

        [Inject, UsedImplicitly]
        public IPlayerPremiumCellRenderer PlayerPremiumCellRenderer { get; set; }

        [Inject, UsedImplicitly]
        public ITickEngine TickEngine { get; set; }

        [Inject, UsedImplicitly]
        public IBiddingTransferMarket BiddingTransferMarket { get; set; }

        [Inject, UsedImplicitly]
        public IPremiumTransferMarket PremiumTransferMarket { get; set; }
        
        [Inject, UsedImplicitly]
        public IPromptUtil PromptUtil { get; set; }

        [Inject, UsedImplicitly]
        public LostBiddingSignal LostBiddingSignal { get; set; }
        
        [Inject, UsedImplicitly]
        public WonBiddingSignal WonBiddingSignal { get; set; }
        
        [Inject, UsedImplicitly]
        public BidOnPlayerSignal BidOnPlayerSignal { get; set; }
        
        [Inject, UsedImplicitly]
        public PurchaseSuccessSignal PurchaseSuccessSignal { get; set; }

        [Inject, UsedImplicitly]
        public TransferMarketFilter TransferMarketFilter { get; set; }
        
        [Inject, UsedImplicitly]
        public TransferMarketTabChangeSignal TransferMarketTabChangeSignal { get; set; }
        
        [Inject, UsedImplicitly]
        public StartedNewTaskSignal StartedNewTaskSignal { get; set; }

        [Inject, UsedImplicitly]
        public IAuctionService AuctionService { get; set; }

        /// <summary>
        /// Stays false until after the initial sort in OnViewWillAppear and goes false again on
        /// disappear, so TrackSorting reports only sorts made while the screen is active.
        /// </summary>
        private bool _trackingSorting;
        /// <summary>
        /// Null until a sort toggle handler sets it; SortList then only does the
        /// closed-players-first move. It is kept so that UpdateFilterList can re-apply the chosen
        /// order to a rebuilt list.
        /// </summary>
        private System.Comparison<PlayerBiddingCell> _currentCompare;

        /// <summary>
        /// Not readonly because SortList replaces it with a newly built list; each entry's
        /// BiddingTransferMarketPlayer is the key used to find, update and remove rows.
        /// </summary>
        private List<PlayerBiddingCell> _biddingCells = new List<PlayerBiddingCell>();

        private readonly List<PlayerPremiumCell> _premiumCells = new List<PlayerPremiumCell>();

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            DispatchViewTypeChange(ViewType.transfer_market);

            view.filterButton.onClick.AddListener(OnFilterClick);
            view.squadButton.onClick.AddListener(OnSquadClick);

            view.timeSortToggle.OnSortToggleChanged += OnTimeSortSelect;
            view.priceSortToggle.OnSortToggleChanged += OnPriceSortSelect;
            view.ageSortToggle.OnSortToggleChanged += OnAgeSortSelect;
            view.levelSortToggle.OnSortToggleChanged += OnLevelSortSelect;
            view.positionSortToggle.OnSortToggleChanged += OnPositionSortSelect;

            BiddingTransferMarket.OnBiddingTransferMarketPlayerAdded += HandleBiddingTransferMarketPlayerAdded;
            BiddingTransferMarket.OnBiddingTransferMarketPlayerVanished += HandleBiddingTransferMarketPlayerVanished;
            PurchaseSuccessSignal.AddListener(OnPurchaseSuccessSignal);
            StartedNewTaskSignal.AddListener(OnNewTaskStarted);

            // The cells must exist before the initial sort, timer pass and premium build so those
            // steps have rows to act on.
            InitPlayerList();
            TriggerInitialTimeSort();
            UpdateRemaningTimesAndRemoveTimedoutPlayers();
            InitPremiumList();
            TrackingService.TrackEvent("transfer_market_enter", null);
            // Set after TriggerInitialTimeSort so the sort done while opening is not reported as a
            // user sort event.
            _trackingSorting = true;
            // The banner blocker is shown only during the first-time user experience, matching the
            // scroll lock applied in HandleFtueLogic.
            view.BlockerForTaskBanner.gameObject.SetActive(UserController.IsFTUE());
            view.timeSortToggle.isOn = true;
            TickEngine.Add(this,1f,false);
            view.horizontalScroll.OnIndexChanged += DispatchTabChange;
            AuctionService.OnConnectionStatusUpdate += HandleWebsocketConnectionStatusUpdate;

            // Shows the current status right away, since the update event only fires on later
            // changes.
            UpdateAuctionStateLabel(AuctionService.CurrentConnectionStatus);
        }

        private void HandleWebsocketConnectionStatusUpdate(WebsocketConnectionStatus status, string additionalInfo)
        {
            UpdateAuctionStateLabel(status, additionalInfo);
        }

        void UpdateAuctionStateLabel(WebsocketConnectionStatus state, string additionalInfo = null)
        {
            // The additional info is appended in parentheses only when present; for example, a
            // status with info "timeout" shows as the status name followed by " (timeout)", while
            // null or empty info shows the status name alone.
            view.webSocketStatus.text = string.IsNullOrEmpty(additionalInfo) ? $"{state}" : $"{state} ({additionalInfo})";
        }

        public override void OnViewWillDisappear()
        {
            // Each subscription made in OnViewWillAppear is removed here; leaving one would keep
            // handlers running on a hidden screen, possibly against cells already returned to the
            // pool.
            base.OnViewWillDisappear();

            view.horizontalScroll.OnIndexChanged -= DispatchTabChange;
            view.filterButton.onClick.RemoveListener(OnFilterClick);
            view.squadButton.onClick.RemoveListener(OnSquadClick);

            view.timeSortToggle.OnSortToggleChanged -= OnTimeSortSelect;
            view.priceSortToggle.OnSortToggleChanged -= OnPriceSortSelect;
            view.ageSortToggle.OnSortToggleChanged -= OnAgeSortSelect;
            view.levelSortToggle.OnSortToggleChanged -= OnLevelSortSelect;
            view.positionSortToggle.OnSortToggleChanged -= OnPositionSortSelect;

            BiddingTransferMarket.OnBiddingTransferMarketPlayerAdded -= HandleBiddingTransferMarketPlayerAdded;
            BiddingTransferMarket.OnBiddingTransferMarketPlayerVanished -= HandleBiddingTransferMarketPlayerVanished;

            AuctionService.OnConnectionStatusUpdate -= HandleWebsocketConnectionStatusUpdate;

            PurchaseSuccessSignal.RemoveListener(OnPurchaseSuccessSignal);
            StartedNewTaskSignal.RemoveListener(OnNewTaskStarted);

            _trackingSorting = false;
            // Removing the cells also detaches their per-player listeners before the game objects
            // go back to the pool.
            RemoveTransferPlayerCellsFromList();
            RemovePremiumPlayersFromList();
            TickEngine.RemoveAll(this);
        }

        void DispatchTabChange(int tabIndex)
        {
            TransferMarketTabChangeSignal.Dispatch(tabIndex);
        }

        /// <summary>
        /// A shop purchase changes the user's funds, so every row's price affordability is
        /// evaluated again.
        /// </summary>
        void OnPurchaseSuccessSignal(ShopPurchase shopPurchase)
        {
            foreach (PlayerBiddingCell cell in _biddingCells)
            {
                UpdateCellPrice(cell);
            }
        }

        /// <summary>
        /// Dispatches the current tab once after rendering, so listeners know the starting tab
        /// before any scroll change.
        /// </summary>
        public override void OnViewRendered()
        {
            HandleFtueLogic();
            DispatchTabChange(view.horizontalScroll.CurrentIndex);
        }
        /// <summary>
        /// Premium offers are rebuilt from scratch when a new task starts, returning the old
        /// premium cells to the pool first.
        /// </summary>
        void OnNewTaskStarted()
        {
            RemovePremiumPlayersFromList();
            InitPremiumList();
        }
        /// <summary>
        /// Iterates backwards because RemoveCell deletes from _biddingCells during the loop; all
        /// rows matching the player are removed, not just the first.
        /// </summary>
        private void HandleBiddingTransferMarketPlayerVanished(BiddingTransferMarketPlayer biddingTransferMarketPlayer)
        {
            if (_biddingCells == null) { return; }

            var playerCellCount = _biddingCells.Count;
            for (var i = playerCellCount - 1; i >= 0; i--)
            {
                var playerBiddingCell = _biddingCells[i];
                if (Equals(playerBiddingCell.BiddingTransferMarketPlayer, biddingTransferMarketPlayer))
                {
                    RemoveCell(playerBiddingCell);
                }
            }
        }

        /// <summary>
        /// The new row is appended after the existing rows and SortList is not run here, so it
        /// keeps that position until the next sort.
        /// </summary>
        private void HandleBiddingTransferMarketPlayerAdded(BiddingTransferMarketPlayer biddingTransferMarketPlayer)
        {
            CreateBiddingCell(biddingTransferMarketPlayer);
        }

        public override void UpdateLocalization()
        {

            view.posLabel.text = localization.GetText("transfer_market_column_pos");
            view.levelLabel.text = localization.GetText("transfer_market_column_level");
            view.ageLabel.text = localization.GetText("transfer_market_column_age");
            view.priceLabel.text = localization.GetText("transfer_market_column_price");
            view.timeLabel.text = localization.GetText("transfer_market_column_time");

            view.biddingBoard.text = localization.GetText("transfer_market_tab_bidding");
            view.premiumScouting.text = localization.GetText("transfer_market_tab_premium_scout");

            view.showSquadButtonLabel.text = localization.GetText("transfer_market_squad_button");
            view.filterButtonLabel.text = localization.GetText("transfer_market_filter_button");

            view.EmptyListText.text = localization.GetText("transfer_market_empty_list");

            UpdateRefreshLabel();
        }

        /// <summary>
        /// Each premium player gets a pooled cell parented under the premium list content;
        /// SetParent keeps world position, so the local scale is reset to one afterwards.
        /// </summary>
        private void InitPremiumList()
        {
            foreach (var transferMarketPlayer in PremiumTransferMarket.Players)
            {
                var cell = AssetPool.GetFromPool("Transfer/PlayerPremiumCell");
                cell.transform.SetParent(view.premiumList.content, true);
                cell.transform.localScale = Vector3.one;

                var premiumCell = cell.GetComponent<PlayerPremiumCell>();
                premiumCell.PremiumTransferMarketPlayer = transferMarketPlayer;
                PlayerPremiumCellRenderer.Render(transferMarketPlayer, premiumCell);

                if (transferMarketPlayer.PlayerData.specialAbility.HasAbility())
                {
                    var abilityIcon = AssetCache.GetSpriteByName(transferMarketPlayer.PlayerData.specialAbility.type);
                    PlayerPremiumCellRenderer.UpdateWithSpecialAbilityIcon(abilityIcon);
                }
                else
                {
                    PlayerPremiumCellRenderer.HideSpecialAbility();
                }

                // Only EVOLVED players get a click handler; other premium rows do not open the
                // premium detail view.
                if (transferMarketPlayer.Status == PremiumTransferMarketPlayer.PremiumPlayerStatus.EVOLVED)
                {
                    premiumCell.OnCellClick += OnPremiumPlayerClick;
                }

                StarRatingRenderer.Render(premiumCell.StarIcon, transferMarketPlayer.PlayerData, false);

                _premiumCells.Add(premiumCell);
            }
        }
        private void OnPremiumPlayerClick(TableViewCell cell)
        {
            var premiumCell = cell as PlayerPremiumCell;
            if (premiumCell != null)
            {
                ViewManager.OpenView(ViewType.premium_detail, premiumCell.PremiumTransferMarketPlayer, UpdateFilterList);
            }
        }

        /// <summary>
        /// Unsubscribing from every cell is harmless for cells that never had the handler, since
        /// removing an absent delegate does nothing in C#.
        /// </summary>
        private void RemovePremiumPlayersFromList()
        {
            foreach (PlayerPremiumCell playerCell in _premiumCells)
            {
                playerCell.OnCellClick -= OnPremiumPlayerClick;
                AssetPool.ReturnToPool(playerCell.gameObject);
            }
            _premiumCells.Clear();
        }

        /// <summary>
        /// Order matters little between the three calls; each reads TimeUtil.CurrentTime on its
        /// own.
        /// </summary>
        public void Tick(float delta,float totalDuration)
        {
            CheckPremiumRefresh();
            UpdateRemaningTimesAndRemoveTimedoutPlayers();
            UpdateRefreshLabel();
        }

        /// <summary>
        /// During the first-time user experience the scroll is locked on tab 1; once that ends, a
        /// still locked scroll is unlocked and reset.
        /// </summary>
        void HandleFtueLogic()
        {
            if (UserController.IsFTUE())
            {
                view.horizontalScroll.LockOnIndex(1);
            }
            else if (view.horizontalScroll.IsLocked)
            {
                view.horizontalScroll.Unlock();
                // Currently, only ftue should lock on index, let's reset index as well
                // to go to 0th on natural exit from ftue
                view.horizontalScroll.ResetIndex();
            }
        }
        /// <summary>
        /// Dispatches the refresh signal on every tick for as long as the stored expiry date is in
        /// the past, until the premium market is given a later expiry.
        /// </summary>
        void CheckPremiumRefresh()
        {
            if (PremiumTransferMarket.GetExpiryDate() < TimeUtil.CurrentTime)
            {
                GetPremiumPlayers.Dispatch();
            }
        }

        void UpdateRefreshLabel()
        {
            var relativeTime = TimeUtil.FormattedTime(PremiumTransferMarket.GetExpiryDate());
            view.listRefreshLabel.text = localization.GetText("transfer_market_premium_scout_refresh", relativeTime);
        }

        /// <summary>
        /// Runs backwards because RemoveCell shrinks _biddingCells. A row is dropped only if it is
        /// still parading and has under one second left; for example, an expiry 0.5 s ahead gives
        /// 0.5 &lt; 1 and the row is removed. Rows in any other state stay after expiry, so won or
        /// lost auctions remain visible with their buttons.
        /// </summary>
        private void UpdateRemaningTimesAndRemoveTimedoutPlayers()
        {
            for (var i = _biddingCells.Count - 1; i >= 0; i--)
            {
                PlayerBiddingCell playerCell = _biddingCells[i];
                BiddingTransferMarketPlayer playerData = playerCell.BiddingTransferMarketPlayer;
                playerCell.UpdateTimer(playerData.RemainFormattedBiddingTime(TimeUtil.CurrentTime));

                float remainingSeconds = (float)playerData.ExpiresAt.Subtract(TimeUtil.CurrentTime).TotalSeconds;

                if (remainingSeconds < 1f && playerData.State == BiddingTransferMarketPlayer.BiddingState.parading)
                {
                    RemoveCell(playerCell);
                }
            }
        }

        /// <summary>
        /// Calls the handler directly with descending set to true, so the list opens with the
        /// latest expiry first and no sort event is tracked.
        /// </summary>
        private void TriggerInitialTimeSort()
        {
            view.timeSortToggle.isOn = true;
            OnTimeSortSelect(true, true);
        }

        /// <summary>
        /// The payload from the closing view is not used; the list is simply rebuilt from the
        /// filtered market and the current comparison is applied again.
        /// </summary>
        void UpdateFilterList(object payload)
        {
            RemoveTransferPlayerCellsFromList();
            InitPlayerList();
            SortList();
        }

        private void RemoveTransferPlayerCellsFromList()
        {
            // RemoveCell already takes each cell out of the list, so the backward loop avoids
            // skipping entries; the Clear afterwards leaves the list empty either way.
            var completeTransferMarketCount = _biddingCells.Count;
            for (var i = completeTransferMarketCount - 1; i >= 0; i--)
            {
                var playerCell = _biddingCells[i];
                RemoveCell(playerCell);
            }
            _biddingCells.Clear();
        }

        private void InitPlayerList()
        {
            // The filter result is counted once for the empty state and the filter icon, then
            // enumerated again to create the rows.
            IEnumerable<BiddingTransferMarketPlayer> filteredBiddingPlayerData = TransferMarketFilter.Filter(BiddingTransferMarket.Players);
            var biddingPlayerCount = filteredBiddingPlayerData.Count();
            UpdateFilterButtonState(biddingPlayerCount);

            foreach (var transferMarketPlayer in filteredBiddingPlayerData)
            {
                CreateBiddingCell(transferMarketPlayer);
            }

            // The empty message uses the filtered count, so a filter that matches nothing shows it
            // even when the market has players.
            view.EmptyListObject.SetActive(biddingPlayerCount == 0);
            UpdateRemaningTimesAndRemoveTimedoutPlayers();
            ScrollToFirstBiddingItem();
        }

        /// <summary>
        /// The cell is filled and wired before it is parented; parenting keeps world position, so
        /// the local scale is set back to one afterwards.
        /// </summary>
        private void CreateBiddingCell(BiddingTransferMarketPlayer biddingTransferMarketPlayer)
        {
            var cell = AssetPool.GetFromPool("Transfer/PlayerBiddingCell");
            var biddingCell = cell.GetComponent<PlayerBiddingCell>();

            UpdateCellWithPlayer(biddingCell, biddingTransferMarketPlayer);
            AddBiddingPlayerCellListeners(biddingCell);

            _biddingCells.Add(biddingCell);
            cell.transform.SetParent(view.biddingList.content, true);
            cell.transform.localScale = Vector3.one;
        }

        void HandleBiddingPlayerStatusUpdated(BiddingTransferMarketPlayer player)
        {
            UpdateCellForPlayer(player);
        }

        /// <summary>
        /// Looks the row up by player and refreshes its buttons for the current user ID; the cell
        /// is used as returned by GetCellForPlayer.
        /// </summary>
        void UpdateCellForPlayer(BiddingTransferMarketPlayer player)
        {
            PlayerBiddingCell cell = GetCellForPlayer(player);
            cell.UpdateButtonStatus(UserController.userID);
        }

        /// <summary>
        /// Returns the first row whose player equals the given one, or null when no row matches.
        /// </summary>
        PlayerBiddingCell GetCellForPlayer(BiddingTransferMarketPlayer player)
        {
            return _biddingCells.FirstOrDefault(x => x.BiddingTransferMarketPlayer.Equals(player));
        }

        /// <summary>
        /// The row click that opens the detail view is added only while bidding is still running;
        /// the action buttons and the player's status, bid and round events are always subscribed.
        /// </summary>
        private void AddBiddingPlayerCellListeners(PlayerBiddingCell cell)
        {
            if (!cell.BiddingTransferMarketPlayer.HasBiddingReachedAnEnd)
            {
                cell.OnCellClick += OnTransferPlayerClick;
            }
            cell.OnBiddingClicked += OnBidClick;
            cell.OnLosingClicked += OnLosingClick;
            cell.OnClaimTokensClicked += OnClaimTokensClick;
            cell.OnLostClicked += OnLostClick;
            cell.OnWonClicked += OnWonClick;
            cell.BiddingTransferMarketPlayer.OnStatusUpdated += HandleBiddingPlayerStatusUpdated;
            cell.BiddingTransferMarketPlayer.OnBidsUpdated += HandleBidsUpdated;
            cell.BiddingTransferMarketPlayer.OnCurrentRoundChanged += HandleRoundChanged;
        }

        void HandleRoundChanged(BiddingTransferMarketPlayer player)
        {
            var cell = GetCellForPlayer(player);
            cell.UpdateButtonStatus(UserController.userID);
        }

        /// <summary>
        /// Mirrors AddBiddingPlayerCellListeners, and must run before a cell returns to the pool so
        /// the player model stops calling into a reused cell.
        /// </summary>
        private void RemoveBiddingPlayerCellListeners(PlayerBiddingCell cell)
        {
            cell.OnCellClick -= OnTransferPlayerClick;
            cell.OnBiddingClicked -= OnBidClick;
            cell.OnLosingClicked -= OnLosingClick;
            cell.OnClaimTokensClicked -= OnClaimTokensClick;
            cell.OnLostClicked -= OnLostClick;
            cell.OnWonClicked -= OnWonClick;
            cell.BiddingTransferMarketPlayer.OnStatusUpdated -= HandleBiddingPlayerStatusUpdated;
            cell.BiddingTransferMarketPlayer.OnBidsUpdated -= HandleBidsUpdated;
            cell.BiddingTransferMarketPlayer.OnCurrentRoundChanged -= HandleRoundChanged;
        }

        private void HandleBidsUpdated(BiddingTransferMarketPlayer player)
        {
            UpdateCellForPlayer(player);
        }

        /// <summary>
        /// Any currency status other than MissingCoins lets the win go ahead; after it succeeds,
        /// every row's price is refreshed because the user's funds changed.
        /// </summary>
        private void OnWonClick(PlayerBiddingCell cell)
        {
            var biddingTransferMarketPlayer = cell.BiddingTransferMarketPlayer;
            var buyCostStatus = BiddingTransferMarket.GetCurrencyStatusOfPlayer(biddingTransferMarketPlayer);
            var isBuyable = buyCostStatus != CurrencyStatus.MissingCoins;
            if (isBuyable)
            {
                WonBiddingSignal.Dispatch(biddingTransferMarketPlayer, () =>
                {
                    foreach (var biddingCell in _biddingCells)
                    {
                        UpdateCellPrice(biddingCell);
                    }
                });
            }
            else
            {
                // With missing coins the purchase prompt opens instead of dispatching the win.
                PromptUtil.ShowPurchasePrompt(buyCostStatus, InsufficientFundsType.win_auction_player);
            }
        }

        private void OnLosingClick(PlayerBiddingCell cell)
        {
            MakeBid(cell);
        }

        private void OnLostClick(PlayerBiddingCell cell)
        {
            LostBiddingSignal.Dispatch(cell.BiddingTransferMarketPlayer, () => { });
        }

        /// <summary>
        /// Claiming tokens dispatches the same lost bidding signal as OnLostClick, with an empty
        /// completion callback.
        /// </summary>
        private void OnClaimTokensClick(PlayerBiddingCell cell)
        {
            LostBiddingSignal.Dispatch(cell.BiddingTransferMarketPlayer, () =>
            {
            });
        }

        /// <summary>
        /// Listeners are removed before the cell leaves the list and returns to the pool, so pooled
        /// cells carry no subscriptions into their next use.
        /// </summary>
        private void RemoveCell(PlayerBiddingCell cell)
        {
            RemoveBiddingPlayerCellListeners(cell);
            _biddingCells.Remove(cell);
            AssetPool.ReturnToPool(cell.gameObject);
        }

        private void ScrollToFirstBiddingItem()
        {
            // In DOTween's ScrollRect helper a normalized vertical position of 1 is the top, so
            // this animates to the first row over 0.3 seconds.
            view.biddingList.DOVerticalScrollTo(1, 0.3f);
        }

        /// <summary>
        /// The icon is highlighted when the filter hides at least one player; for example, 12 of 20
        /// players shown gives light blue, 20 of 20 gives dark grey.
        /// </summary>
        private void UpdateFilterButtonState(int count)
        {
            var hasFilters = count < BiddingTransferMarket.Players.Count;
            view.filterIcon.color = hasFilters ? Colors.LIGHT_BLUE : Colors.DARK_GREY;
        }

        private void UpdateCellWithPlayer(PlayerBiddingCell cell, BiddingTransferMarketPlayer transferMarketPlayer)
        {
            // Assigned first because UpdateCellPrice and UpdateButtonStatus read the player from
            // the cell itself.
            cell.BiddingTransferMarketPlayer = transferMarketPlayer;
            cell.playerName.text = transferMarketPlayer.PlayerData.lastName;
            cell.age.text = localization.GetText("player_age", transferMarketPlayer.PlayerData.ageData.age);
            cell.position.text = transferMarketPlayer.PlayerData.position.ToString();
            UpdateCellPrice(cell);
            cell.UpdateButtonStatus(UserController.userID);
            cell.time.text = transferMarketPlayer.RemainFormattedBiddingTime(TimeUtil.CurrentTime);
            cell.positionIcon.color = Constants.ColorForType[transferMarketPlayer.PlayerData.position];
            StarRatingRenderer.Render(cell.starIcon, transferMarketPlayer.PlayerData, false);
        }

        /// <summary>
        /// Passes the current coin cost together with whether the economy model says that cost can
        /// be spent now.
        /// </summary>
        private void UpdateCellPrice(PlayerBiddingCell cell)
        {
            cell.UpdatePriceForPlayer(cell.BiddingTransferMarketPlayer.CurrentCoinCost,
                EconomyModel.CanSpendCash(cell.BiddingTransferMarketPlayer.CurrentCoinCost));
        }

        /// <summary>
        /// Example: after the compare sort gives [A parading, B closed, C parading, D closed], the
        /// backward loop pushes D then B, so the stack yields [B, D], and the result is [B, D, A,
        /// C]. Closed rows move to the front and keep their sorted order among themselves.
        /// </summary>
        private void SortList()
        {
            // default sorting: first by criteria, then move all the closed players to the start of the list
            if (_currentCompare != null)
            {
                _biddingCells.Sort(_currentCompare);
            }

            var closedPlayer = new Stack<PlayerBiddingCell>();

            for (var i = _biddingCells.Count - 1; i >= 0; i--)
            {
                var playerCell = _biddingCells[i];
                if (playerCell.BiddingTransferMarketPlayer.State != BiddingTransferMarketPlayer.BiddingState.parading)
                {
                    closedPlayer.Push(playerCell);
                    _biddingCells.RemoveAt(i);
                }
            }

            _biddingCells = closedPlayer.ToArray().Concat(_biddingCells).ToList();

            // The sibling indices follow the list order so the on-screen rows match the sorted
            // list.
            for (var i = 0; i < _biddingCells.Count; i++)
            {
                var playerCell = _biddingCells[i];
                playerCell.transform.SetSiblingIndex(i);
            }
        }

        private void OnBidClick(PlayerBiddingCell cell)
        {
            MakeBid(cell);
        }

        /// <summary>
        /// Both callbacks refresh the row's buttons; the failure callback also opens the purchase
        /// prompt for the currency status it receives.
        /// </summary>
        void MakeBid(PlayerBiddingCell cell)
        {
            BidOnPlayerSignal.Dispatch(cell.BiddingTransferMarketPlayer, () =>
            {
                cell.UpdateButtonStatus(UserController.userID);
            },
            (CurrencyStatus) =>
            {
                cell.UpdateButtonStatus(UserController.userID);
                PromptUtil.ShowPurchasePrompt(CurrencyStatus, InsufficientFundsType.bid_auction_player);
            });
        }

        /// <summary>
        /// Records the player's position and next bid, then opens the detail view with
        /// UpdateFilterList as its callback so the list is rebuilt afterwards.
        /// </summary>
        private void OnTransferPlayerClick(TableViewCell cell)
        {
            var biddingCell = cell as PlayerBiddingCell;
            var player = biddingCell.BiddingTransferMarketPlayer;
            TrackingService.TrackEvent("transfer_market_detail", player.PlayerData.position, player.NextBidInCoins);
            ViewManager.OpenView(ViewType.transfer_detail, player, UpdateFilterList);
        }

        private void TrackSorting(string criteria)
        {
            if (_trackingSorting)
            {
                TrackingService.TrackEvent("transfer_market_sort", criteria);
            }
        }

        /// <summary>
        /// Ascending orders by ExpiresAt, soonest first. Only the ascending branch records a sort
        /// event here, while the other criteria record one for either direction.
        /// </summary>
        private void OnTimeSortSelect(bool isSelected, bool isDescending)
        {
            if (isSelected)
            {
                if (!isDescending)
                {
                    TrackSorting("time");

                    _currentCompare = (x, y) => x.BiddingTransferMarketPlayer.ExpiresAt.CompareTo(y.BiddingTransferMarketPlayer.ExpiresAt);
                }
                else
                {
                    _currentCompare = (x, y) => y.BiddingTransferMarketPlayer.ExpiresAt.CompareTo(x.BiddingTransferMarketPlayer.ExpiresAt);
                }

                SortList();
            }
        }

        /// <summary>
        /// Orders by the next bid amount rather than the current coin cost shown in the row's
        /// price.
        /// </summary>
        private void OnPriceSortSelect(bool isSelected, bool isDescending)
        {
            if (isSelected)
            {
                TrackSorting("Price");

                if (!isDescending)
                {
                    _currentCompare = (x, y) => x.BiddingTransferMarketPlayer.NextBidInCoins.CompareTo(y.BiddingTransferMarketPlayer.NextBidInCoins);
                }
                else
                {
                    _currentCompare = (x, y) => y.BiddingTransferMarketPlayer.NextBidInCoins.CompareTo(x.BiddingTransferMarketPlayer.NextBidInCoins);
                }
                SortList();
            }
        }

        /// <summary>
        /// Compares only the age value of each player's age data, in ascending or descending order.
        /// </summary>
        private void OnAgeSortSelect(bool isSelected, bool isDescending)
        {
            if (isSelected)
            {
                TrackSorting("Age");

                if (!isDescending)
                {
                    _currentCompare = (x, y) =>
                    {
                        var xAge = x.BiddingTransferMarketPlayer.PlayerData.ageData;
                        return xAge.age.CompareTo(y.BiddingTransferMarketPlayer.PlayerData.ageData.age);
                    };
                }
                else
                {
                    _currentCompare = (x, y) =>
                    {
                        var yAge = y.BiddingTransferMarketPlayer.PlayerData.ageData;
                        return yAge.age.CompareTo(x.BiddingTransferMarketPlayer.PlayerData.ageData.age);
                    };
                }

                SortList();
            }
        }

        /// <summary>
        /// Sorting uses rawLevel from the player data.
        /// </summary>
        private void OnLevelSortSelect(bool isSelected, bool isDescending)
        {
            if (isSelected)
            {
                TrackSorting("level");

                if (!isDescending)
                {
                    _currentCompare = (x, y) => x.BiddingTransferMarketPlayer.PlayerData.rawLevel.CompareTo(y.BiddingTransferMarketPlayer.PlayerData.rawLevel);
                }
                else
                {
                    _currentCompare = (x, y) => y.BiddingTransferMarketPlayer.PlayerData.rawLevel.CompareTo(x.BiddingTransferMarketPlayer.PlayerData.rawLevel);
                }

                SortList();
            }
        }

        /// <summary>
        /// Orders by the position values' own CompareTo, so the order follows that type's ordering,
        /// not the text shown in the cell.
        /// </summary>
        private void OnPositionSortSelect(bool isSelected, bool isDescending)
        {
            if (isSelected)
            {
                TrackSorting("Position");

                if (!isDescending)
                {
                    _currentCompare = (x, y) => x.BiddingTransferMarketPlayer.PlayerData.position.CompareTo(y.BiddingTransferMarketPlayer.PlayerData.position);
                }
                else
                {
                    _currentCompare = (x, y) => y.BiddingTransferMarketPlayer.PlayerData.position.CompareTo(x.BiddingTransferMarketPlayer.PlayerData.position);
                }
                SortList();
            }
        }

        /// <summary>
        /// The filter view gets UpdateFilterList so the bidding list is rebuilt with the new
        /// filter.
        /// </summary>
        private void OnFilterClick()
        {
            ViewManager.OpenView(ViewType.transfer_filter, UpdateFilterList);
        }

        /// <summary>
        /// The squad view also gets UpdateFilterList, so the bidding list is rebuilt after it as
        /// well.
        /// </summary>
        private void OnSquadClick()
        {
            TrackingService.TrackEvent("transfer_market_show_squad", null);
            ViewManager.OpenView(ViewType.transfer_squad, UpdateFilterList);
        }
    }
}
