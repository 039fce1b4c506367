/*
 * Feeds a table view that lists the user's players for card training. A row lookup maps each row
 * index to either a section marker or a player ID, and it is rebuilt whenever the team updates.
 * InitializeTableView sets this object as the data source and subscribes to team updates;
 * RemoveTableView unsubscribes. Cells come from the asset pool with click and reset handlers
 * attached, which ReturnCellForReuse detaches before pooling. The last card XP passed to
 * HighlightPlayerWithTraining is applied to every player cell on the next reload.
 */
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Alsanor.RoadToGlory.UIExtensions
{
    public class PlayerTrainingTableViewDataSource : IPlayerTrainingTableViewDataSource
    {
        [Inject]
        public IUserTeam UserTeam { get; set; }
        [Inject]
        public IAssetPool AssetPool { get; set; }
        [Inject]
        public ITimeUtil TimeUtil { get; set; }
        [Inject]
        public ILevelUtil LevelUtil { get; set; }
        [Inject]
        public SendSkipCardTimeoutSignal SendSkipCard { get; set; }
        [Inject]
        public IStarRatingRenderer StarRatingRenderer { get; set; }
        [Inject]
        public IEconomyModel EconomyModel { get; set; }
        [Inject]
        public IAssetsCache AssetCache { get; set; }
        [Inject]
        public IViewManager ViewManager { get; set; }
        [Inject]
        public ILocalizationService LocalizationService { get; set; }
        [Inject]
        public ICardTrainingUtil CardTrainingUtil { get; set; }
        [Inject]
        public IAssetNameHelper AssetNameHelper { get; set; }
        [Inject]
        public IPromptUtil PromptUtil { get; set; }

        TableView _playerTableView;

        /// <summary>
        /// Marker IDs stored in the row lookup in place of player IDs. The height and cell methods
        /// compare against them to tell section headers from player rows.
        /// </summary>
        const string ActiveSeperatorId = "activeSeperator";
        const string BenchSeperatorId = "benchSeperator";

        /// <summary>
        /// Maps row index to ID. Keys run from 0 without gaps, so Count is the row count.
        /// </summary>
        private Dictionary<int, string> _rowIdLookup = new Dictionary<int, string>();

        /// <summary>
        /// Card XP used for highlights and predicted stat results. It stays null until
        /// HighlightPlayerWithTraining is called.
        /// </summary>
        private StatXpGain _cardXp;

        #region Prepare for Use

        public void InitializeTableView(TableView playerTableView)
        {
            _playerTableView = playerTableView;
            playerTableView.dataSource = this;

            UserTeam.OnTeamUpdate += ReloadTeamTable;
            InitRowLookup();
            ReloadTeamTable();
        }

        /// <summary>
        /// Stores the XP and reloads, so every player cell is rebuilt with the highlights.
        /// </summary>
        public void HighlightPlayerWithTraining(StatXpGain cardXp)
        {
            _cardXp = cardXp;
            ReloadTeamTable();
        }

        #endregion

        #region Clean up

        public void RemoveTableView()
        {
            UserTeam.OnTeamUpdate -= ReloadTeamTable;
            ReturnCellsToPool();
        }

        #endregion

        #region TableView Updateing

        void ReloadTeamTable()
        {
            InitRowLookup();
            _playerTableView.ReloadData();
        }

        /// <summary>
        /// Layout is marker, active players, marker, bench players, with each group sorted by
        /// rawLevel, highest first. Example: three active and two bench players give row 0 marker,
        /// rows 1 to 3 active, row 4 marker, rows 5 and 6 bench, seven rows in all. Each new key is
        /// the current Count, which keeps keys without gaps.
        /// </summary>
        private void InitRowLookup()
        {
            _rowIdLookup.Clear();

            _rowIdLookup.Add(0, ActiveSeperatorId);

            var activePlayers = OrderTeamByLevel(UserTeam.ActivePlayerData());
            foreach (var player in activePlayers)
            {
                _rowIdLookup.Add(_rowIdLookup.Count, player.ID);
            }

            _rowIdLookup.Add(_rowIdLookup.Count, BenchSeperatorId);

            var benchPlayerData = OrderTeamByLevel(UserTeam.BenchPlayerData());
            for (int i = 0; i < benchPlayerData.Count; i++)
            {
                _rowIdLookup.Add(_rowIdLookup.Count, benchPlayerData[i].ID);
            }
        }

        private IList<TeamPlayerData> OrderTeamByLevel(IList<TeamPlayerData> team)
        {
            // OrderByDescending is a stable sort, so players with equal rawLevel keep their source
            // order.
            return team.OrderByDescending(x => x.rawLevel).ToList();
        }

        private void ReturnCellsToPool()
        {
        }

        #endregion

        #region TableViewDataSource

        public int GetNumberOfRowsForTableView(TableView tableView)
        {
            return _rowIdLookup.Count;
        }

        public float GetHeightForRowInTableView(TableView tableView, int row)
        {
            // Marker rows are 40 units tall and player rows 125.
            if (_rowIdLookup[row] == ActiveSeperatorId || _rowIdLookup[row] == BenchSeperatorId)
            {
                return 40f;
            }
            return 125f;
        }

        public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
        {
            TableViewCell cell;
            if (_rowIdLookup[row] == ActiveSeperatorId || _rowIdLookup[row] == BenchSeperatorId)
            {
                var cellObj = AssetPool.GetFromPool("Training/CardTraining/PlayerTrainSeparator");
                // Resets scale so the pooled cell starts at unit scale, whatever scale it had when
                // it was pooled.
                cellObj.transform.localScale = Vector3.one;
                var playerTrainSeperator = cellObj.GetComponent<TrainPlayerSeparator>();
                string labelText = _rowIdLookup[row] == ActiveSeperatorId ? "player_training_active_players" : "player_training_bench_players";
                playerTrainSeperator.seperatorLabel.text = LocalizationService.GetText(labelText);
                cell = playerTrainSeperator;
            }
            else
            {
                var tempPlayer = UserTeam.PlayerByID(_rowIdLookup[row]);
                var cellObj = AssetPool.GetFromPool("Training/CardTraining/PlayerTrainCell");
                cellObj.transform.localScale = Vector3.one;
                TrainPlayerCell playerTrainingCell =  cellObj.GetComponent<TrainPlayerCell>();
                // Handlers are attached on every fetch and removed in ReturnCellForReuse, so a
                // reused cell does not fire the same handler twice.
                playerTrainingCell.OnCellClick += OnPlayerClick;
                playerTrainingCell.OnReset += OnResetClick;

                if (_rowIdLookup.ContainsKey(row))
                {
                    if (tempPlayer.specialAbility.HasAbility())
                    {
                        var sprite = AssetCache.GetSpriteByName(tempPlayer.specialAbility.type);
                        playerTrainingCell.UpdateWithSpecialAbilityIcon(sprite);
                    }
                    playerTrainingCell.UpdateWithPlayerDetails(tempPlayer, TimeUtil, LocalizationService, CardTrainingUtil, AssetCache, AssetNameHelper);
                    playerTrainingCell.UpdateHighlights(_cardXp);
                    StarRatingRenderer.Render(playerTrainingCell.levelIcon, tempPlayer, true);
                    // Computes what the stored card XP would give this player and shows that
                    // result on the stat labels.
                    var trainingResult = LevelUtil.GetTrainingResultFromXpGain(tempPlayer, _cardXp);
                    playerTrainingCell.UpdateStatLabels(trainingResult);
                }
                cell = playerTrainingCell;
            }
            return cell;
        }

        public void ReturnCellForReuse(TableView tableView, TableViewCell cell)
        {
            // Only player cells had handlers attached, so the cast skips markers. Both kinds of
            // cell go back to the pool.
            var trainingCell = cell as TrainPlayerCell;
            if (trainingCell != null)
            {
                trainingCell.OnCellClick -= OnPlayerClick;
                trainingCell.OnReset -= OnResetClick;
            }
            AssetPool.ReturnToPool(cell.gameObject);
        }

        #endregion

        #region click events

        void OnResetClick(TrainPlayerCell cell)
        {
            var tempPlayer = UserTeam.PlayerByID(cell.playerID);
            // Skips the player's training if the token cost can be spent. Otherwise it opens a
            // token purchase prompt tagged for skipping card training.
            var cost = CardTrainingUtil.TokenCostToSkipTraining(tempPlayer);
            if (EconomyModel.CanSpendToken(cost))
            {
                SendSkipCard.Dispatch(tempPlayer);
            }
            else
            {
                PromptUtil.ShowPurchasePrompt(EconomyType.tokens, InsufficientFundsType.skip_card_training, null);
            }
        }

        void OnPlayerClick(TableViewCell cell)
        {
            var playerTrainCell = cell as TrainPlayerCell;
            ViewManager.OpenView(ViewType.training_player_detail, playerTrainCell.playerID);
        }

        #endregion

        /// <summary>
        /// Returns null; section headers here are ordinary rows in the lookup.
        /// </summary>
        public TableViewCell GetSeperatorCellForRowInTableView(TableView tableView, int upcomingRow)
        {
            return null;
        }
    }
}
