/*
 * Shows a popup that compares a transfer-market player, passed as the payload, with the user's own
 * players of the same position. On appear it fills a fixed cell for the transfer player and takes
 * one pooled jersey cell and one pooled toggle per team player. The cells go into a horizontal
 * snap list, and the stats of the first team player are shown. When the snap list starts animating
 * to an index, the stats and the selected toggle follow that index. On disappear the pooled
 * objects go back to the pool.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.Popup;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.User;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class TransferCompareMediator : PopupMediator<TransferCompareView>
    {
        /// <summary>
        /// These lists run parallel. Both are built from the same teamList in the same order, so
        /// one snap index selects the cell and the toggle of the same player.
        /// </summary>
        private List<PlayerJerseyCell> _playerCells = new List<PlayerJerseyCell>();
        private List<TwoStateToggle> _toggles = new List<TwoStateToggle>();
        /// <summary>
        /// This is set only from the payload. Every later step dereferences it, so the popup must
        /// be opened with a TransferMarketPlayer payload.
        /// </summary>
        private TransferMarketPlayer _transferMarketPlayer;

        [Inject]
        public IBiddingTransferMarket BiddingTransferMarket { get; set; }

        [Inject]
        public IPremiumTransferMarket PremiumTransferMarket { get; set; }

        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public IAssetPool AssetPool { get; set; }

        [Inject]
        public IAssetsCache AssetsCache { get; set; }

        [Inject]
        public IStarRatingRenderer StarRatingRenderer { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public IUserCustomizationData UserCustomizationData { get; set; }

        [Inject]
        public IJerseyModel JerseyModel { get; set; }

        [Inject]
        public IBaconStorage BaconStorage { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            // Order matters: SetupTransferPlayer must run before UpdateTransferPlayerView and
            // InitPlayersToCompare, which both read _transferMarketPlayer. The animation handler
            // is subscribed only after the cells exist, and BaconStorage records the ID of the
            // player being compared.
            base.OnViewWillAppear();
            TrackingService.TrackEvent("transfer_market_compare", null);
            view.teamNameLabel.text = UserController.userName;
            SetupTransferPlayer();
            UpdateTransferPlayerView();
            InitPlayersToCompare();
            view.playerScrollSnap.OnAnimationStart += HandleOnAnimationStart;
            BaconStorage.SetPlayerCompared(_transferMarketPlayer.PlayerData.ID);
        }

        public override void OnViewWillDisappear()
        {
            // Unsubscribing and returning the pooled objects means the next appear rebuilds the
            // lists from scratch, without duplicates or a second handler.
            base.OnViewWillDisappear();
            view.playerScrollSnap.OnAnimationStart -= HandleOnAnimationStart;
            RemovePlayerCells();
            RemoveToggles();
        }

        private void SetupTransferPlayer()
        {
            if (payload != null)
            {
                _transferMarketPlayer = payload as TransferMarketPlayer;
            }
        }

        private void InitPlayersToCompare()
        {
            // Only team players of the transfer player's position are listed, for example only
            // goalkeepers when comparing a goalkeeper.
            IList<TeamPlayerData> teamList = UserTeam.TeamFilteredByType(_transferMarketPlayer.PlayerData.position);
            InitPlayerCells(teamList);
            InitToggles(teamList.Count);
            SetupInitialPlayer(teamList);
        }

        private void InitPlayerCells(IList<TeamPlayerData> teamList)
        {
            foreach (TeamPlayerData player in teamList)
            {
                GameObject instance = AssetPool.GetFromPool("Transfer/PlayerJerseyCell");
                PlayerJerseyCell cell = instance.GetComponent<PlayerJerseyCell>();
                UpdateCellWithPlayerData(cell, player);
                // Every home cell uses the user's jersey. The transfer player gets a random jersey
                // chosen by its full name in UpdateTransferPlayerView.
                cell.Jersey.sprite = JerseyModel.GetUserJersey(true);
                cell.ShowBackground(true);
                _playerCells.Add(cell);
                AttachToScrollList(instance);
            }
            // Layout is set up once, after all cells are attached.
            view.playerScrollSnap.SetupLayout();
        }

        private void AttachToScrollList(GameObject instance)
        {
            // With worldPositionStays true, the instance keeps its world transform. The next lines
            // reset the local scale and set sizeDelta to zero, so the rect spans its anchors
            // inside the list content.
            instance.transform.SetParent(view.playerList.content, true);
            instance.transform.localScale = Vector3.one;
            (instance.transform as RectTransform).sizeDelta = Vector2.zero;
        }

        private void InitToggles(int count)
        {
            for (var i = 0; i < count; i++)
            {
                GameObject toggleInstance = AssetPool.GetFromPool("Transfer/PlayerListToggle");
                toggleInstance.transform.SetParent(view.toggleLayoutGroup.transform, true);
                TwoStateToggle toggle = toggleInstance.GetComponent<TwoStateToggle>();
                toggle.SetToggleGroup(view.toggleGroup, true);
                _toggles.Add(toggle);
            }
        }

        private void SetupInitialPlayer(IList<TeamPlayerData> teamList)
        {
            // With an empty team, no stats are written and no toggle is selected, so the stat
            // labels keep their previous text.
            if (teamList.Count > 0)
            {
                TeamPlayerData firstPlayer = teamList[0];
                UpdatePlayerStatsComparison(firstPlayer);
                // Index 0 exists because InitToggles made one toggle per team player.
                TwoStateToggle toggle = _toggles[0];
                toggle.isOn = true;
            }
        }

        private void UpdateCellWithPlayerData(PlayerJerseyCell cell, TeamPlayerData player)
        {
            cell.PlayerID = player.ID;
            cell.PlayerName.text = player.lastName;
            RenderPosition(cell, player);
            RenderSpecialAbility(cell, player);
            StarRatingRenderer.Render(cell.Rating,player,false);
        }
        
        private void RenderPosition(PlayerJerseyCell cell,TeamPlayerData player)
        {
            cell.PlayerPosition.Setup(player.position, true);
        }

        private void RenderSpecialAbility(PlayerJerseyCell cell, TeamPlayerData player)
        {
            // A null ability type gives a null icon instead of a sprite lookup.
            cell.SetSpecialAbilityIcon(player.specialAbility.type == null ? null : AssetsCache.GetSpriteByName(player.specialAbility.type));
        }

        private void RemovePlayerCells()
        {
            foreach (PlayerJerseyCell cell in _playerCells)
                AssetPool.ReturnToPool(cell.gameObject);
            _playerCells.Clear();
        }

        private void RemoveToggles()
        {
            foreach (TwoStateToggle toggle in _toggles)
                AssetPool.ReturnToPool(toggle.gameObject);
            _toggles.Clear();
        }

        private void UpdateTransferPlayerView()
        {
            UpdateCellWithPlayerData(view.transferPlayer, _transferMarketPlayer.PlayerData);
            view.transferPlayer.Jersey.sprite = JerseyModel.GetRandomJersey(_transferMarketPlayer.PlayerData.fullName, true);
            view.transferPlayer.ShowBackground(false);
        }

        private void UpdatePlayerStatsComparison(TeamPlayerData player)
        {
            UpdateStats(view.shootingTransfer, view.shootingHome, _transferMarketPlayer.PlayerData.scoring.level, player.scoring.level);
            UpdateStats(view.passingTransfer, view.passingHome, _transferMarketPlayer.PlayerData.passing.level, player.passing.level);
            UpdateStats(view.ballControlTransfer, view.ballControlHome, _transferMarketPlayer.PlayerData.control.level, player.control.level);
            UpdateStats(view.blockingTransfer, view.blockingHome, _transferMarketPlayer.PlayerData.blocking.level, player.blocking.level);
            UpdateStats(view.interceptTransfer, view.interceptHome, _transferMarketPlayer.PlayerData.intercepting.level, player.intercepting.level);
            UpdateStats(view.tacklingTransfer, view.tacklingHome, _transferMarketPlayer.PlayerData.tackling.level, player.tackling.level);
        }

        private void UpdateStats(TextMeshProUGUI transferLabel, TextMeshProUGUI playerLabel, int transferStat, int playerStat)
        {
            transferLabel.text = transferStat.ToString();
            // Each side's colour depends on how it compares with the other. With transfer 7 and
            // home 5, the transfer label is light green and the home label red. Equal values make
            // both dark grey.
            transferLabel.color = (transferStat > playerStat) ? Colors.LIGHT_GREEN : ((transferStat < playerStat) ? Colors.RED : Colors.DARK_GREY);
            playerLabel.text = playerStat.ToString();
            playerLabel.color = (playerStat > transferStat) ? Colors.LIGHT_GREEN : ((playerStat < transferStat) ? Colors.RED : Colors.DARK_GREY);
        }

        private void HandleOnAnimationStart(int index)
        {
            // Stats are updated before the toggle moves, both for the index the snap list is
            // heading to.
            PreparePlayerStatsUpdate(index);
            EnableToggleAtIndex(index);
        }

        private void EnableToggleAtIndex(int index)
        {
            if (index >= 0 && index < _toggles.Count)
            {
                TwoStateToggle toggle = _toggles[index];
                toggle.isOn = true;
            }
        }

        private void PreparePlayerStatsUpdate(int index)
        {
            // Out-of-range indexes are ignored. The player is looked up by the cell's PlayerID
            // through UserTeam, because teamList is not kept after setup.
            if (index >= 0 && index < _playerCells.Count)
            {
                PlayerJerseyCell cell = _playerCells[index];
                TeamPlayerData player = UserTeam.PlayerByID(cell.PlayerID);
                UpdatePlayerStatsComparison(player);
            }
        }
    }
}
