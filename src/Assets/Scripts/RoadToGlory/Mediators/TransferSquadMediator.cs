/*
 * Fills the squad popup with one pooled cell per player of the user's team, first the active
 * lineup and then the bench, and returns every cell to the pool when the popup disappears.
 * playerCells records what was taken from the pool, so SetupPlayerList and RemovePlayerList must
 * stay paired across each appear and disappear.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    /// <summary>
    /// Mediator for the popup listing the players of the user's squad.
    /// </summary>
    public class TransferSquadMediator : Mediator<TransferSquadView>
    {
        /// <summary>
        /// Holds every cell taken from the pool during the current showing. It is cleared once
        /// those cells are returned.
        /// </summary>
        private List<PlayerSquadCell> playerCells = new List<PlayerSquadCell>();

        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public IAssetPool assetPool { get; set; }

        [Inject]
        public IStarRatingRenderer starRatingRenderer { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            view.closeButton.onClick.AddListener(OnCloseClick);
            SetupTeamName();
            SetupPlayerList();
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            view.closeButton.onClick.RemoveListener(OnCloseClick);
            RemovePlayerList();
        }

        private void SetupTeamName()
        {
            view.teamName.text = UserController.userName;
        }

        private void SetupPlayerList()
        {
            // Sibling order builds the list. The lineup separator goes to the top and active cells
            // are appended after it. The bench separator is then moved below them, and bench cells
            // follow it.
            view.lineupSeperator.SetAsFirstSibling();
            AddPlayersToList(UserTeam.ActivePlayerData());
            view.benchSeperator.SetAsLastSibling();
            AddPlayersToList(UserTeam.BenchPlayerData());
            // Animates the scroll position to 1, the top of the list, over 0.3 seconds.
            view.teamList.DOVerticalScrollTo(1f, 0.3f);
        }

        private void AddPlayersToList(IList<TeamPlayerData> players)
        {
            foreach (TeamPlayerData player in players)
            {
                GameObject cellObject = assetPool.GetFromPool("Transfer/PlayerSquadCell");
                PlayerSquadCell cell = cellObject.GetComponent<PlayerSquadCell>();
                cell.SetupWithPlayerData(player);
                starRatingRenderer.Render(cell.starIcon, player, false);
                // The cell keeps its world position when reparented, so its local scale is reset
                // afterwards to undo any scale change the reparenting caused.
                cellObject.transform.SetParent(view.teamList.content, true);
                cellObject.transform.localScale = Vector3.one;
                playerCells.Add(cell);
            }
        }

        private void RemovePlayerList()
        {
            foreach (PlayerSquadCell cell in playerCells)
            {
                assetPool.ReturnToPool(cell.gameObject);
            }
            // Clearing keeps the next showing from returning the same cells to the pool a second
            // time.
            playerCells.Clear();
        }

        private void OnCloseClick()
        {
            ViewManager.CloseView(this, null, CloseType.Ok);
        }
    }
}
