/*
 * Fills a horizontal scroll list with pooled bench cells, one per player, with newly added players
 * first, and passes each cell's click and drag events on to outside subscribers. SetupBenchView
 * must run before the other members, because they read the view it stores. When a drag starts, the
 * cell moves into the drag area and a non-interactive placeholder cell takes its slot. Returning
 * the cell gives the placeholder back to the pool and restores the saved sibling index. Each cell
 * gets its own compact player view, which is released before the cell is refilled and when the
 * bench is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Util.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Alsanor.RoadToGlory.UI.SquadTactics
{
    public class BenchViewRenderer : IBenchViewRenderer
    {
        [Inject]
        public IAssetPool AssetPool { get; set; }
        [Inject]
        public IConditionUtil ConditionUtil { get; set; }
        [Inject]
        public IUserTeam UserTeam { get; set; }
        [Inject]
        public INewlyAddedPlayersModel NewlyAddedPlayersModel { get; set; }
        [Inject]
        public ITaskManager TaskManager { get; set; }
        [Inject]
        public IFormationPlayerViewBuilder FormationPlayerViewBuilder { get; set; }

        private BenchView _benchView;

        /// <summary>
        /// Sibling index of the cell being dragged, captured at drag start. Both the placeholder
        /// and the returning cell are put at this index.
        /// </summary>
        private int _dragSiblingIndex = 0;
        /// <summary>
        /// Pooled cell that holds the dragged cell's slot in the list. It is null when no
        /// placeholder is out or after ReturnPlaceholder has run.
        /// </summary>
        private GameObject _placeholder;

        private readonly List<BenchPlayerCell> _benchCells = new List<BenchPlayerCell>();
        public List<BenchPlayerCell> BenchCells { get { return _benchCells; } }

        /// <summary>
        /// Mirrors the last value sent to the animator's "Open" bool, so repeated open or close
        /// requests do not send the same value again.
        /// </summary>
        private bool _benchIsOpen;

		public event Action<DraggableCell, string> OnBenchPlayerClick;
		public event Action<DraggableCell, string> OnBenchPlayerStartDrag;
		public event Action<DraggableCell, string, PointerEventData> OnBenchPlayerDrag;
		public event Action<DraggableCell, string, PointerEventData> OnBenchPlayerEndDrag;

        /// <summary>
        /// Previous cells are cleared first. Cells are then matched to the reordered player list by
        /// index, so benchPlayers is reassigned before both loops.
        /// </summary>
        public void SetupBenchView(BenchView view, IList<TeamPlayerData> benchPlayers)
        {
            _benchView = view;

            ClearBenchView();

            // OrderByDescending on a bool puts true (newly added) before false, and LINQ's sort is
            // stable, so each group keeps its order. For example, [A, B(new), C] becomes [B, A,
            // C].
            benchPlayers = OrderByNewlyAddedPlayers(benchPlayers);

            List<BenchPlayerCell> createdCells = new List<BenchPlayerCell>();
            foreach (var benchPlayer in benchPlayers)
			{
                var obj = AssetPool.GetFromPool("SquadTactics/BenchPlayerCell");

                BenchPlayerCell benchPlayerCell = obj.GetComponent<BenchPlayerCell>();
                benchPlayerCell.transform.SetParent(view.BenchScrollList.content, true);
                benchPlayerCell.transform.localScale = Vector3.one;
                benchPlayerCell.isDraggable = true;

                //Events
                benchPlayerCell.OnCellClick += HandleCellClick;
                benchPlayerCell.OnCellStartDrag += HandleCellStartDrag;
                benchPlayerCell.OnCellEndDrag += HandleCellEndDrag;
                benchPlayerCell.OnCellDrag += HandleCellDrag;

                createdCells.Add(benchPlayerCell);
			}

            // Forces a layout rebuild once every cell is parented, before the second loop attaches
            // the player views.
            Canvas.ForceUpdateCanvases();

            // cellCount steps through the reordered list in step with createdCells, which were
            // created in that same order.
            int cellCount = 0;
            foreach (var cell in createdCells)
            {
                UpdateBenchCell(cell, benchPlayers[cellCount++]);
				BenchCells.Add(cell);
            }

            // Scrolls back to the left end, where the newly added players sit.
            view.BenchScrollList.horizontalNormalizedPosition = 0f;
        }

        private void HandleCellDrag(DraggableCell cell, string id, PointerEventData pointerEventData)
        {
            if (OnBenchPlayerDrag != null)
            {
                OnBenchPlayerDrag(cell, id, pointerEventData);
            }
        }

        /// <summary>
        /// With animate set, the cell tweens to InitialPosition over half a second and is
        /// reparented only when the tween completes. Without it, the reset happens at once. Both
        /// paths hand the placeholder back to the pool.
        /// </summary>
        public void ReturnCellToInitialPosition(DraggableCell cell, bool animate = false)
        {
            if (animate)
            {
                cell.transform
				.DOMove(cell.InitialPosition, 0.5f)
				.SetEase(Ease.InOutSine)
				.OnComplete(() => ResetToInitialPosition(cell));
            }
            else
            {
                ResetToInitialPosition(cell);
            }
        }

        private void HandleCellEndDrag(DraggableCell cell, string id, PointerEventData pointerEventData)
        {
            if (OnBenchPlayerEndDrag != null)
            {
                OnBenchPlayerEndDrag(cell, id, pointerEventData);
            }
        }

        /// <summary>
        /// Builds and returns a new list, so the caller's list keeps its order.
        /// </summary>
        private IList<TeamPlayerData> OrderByNewlyAddedPlayers(IList<TeamPlayerData> benchPlayers)
        {
            return
                benchPlayers
                .OrderByDescending(x => NewlyAddedPlayersModel.ContainsPlayer(x.ID))
				.ToList();
		}

        /// <summary>
        /// The placeholder is returned first so that SetSiblingIndex drops the cell into the slot
        /// it frees. Position is set after reparenting, which keeps world position, so the cell
        /// lands exactly on InitialPosition.
        /// </summary>
        private void ResetToInitialPosition(DraggableCell cell)
        {
            //Return placeholder if not there yet
            ReturnPlaceholder();

            cell.transform.SetParent(_benchView.BenchScrollList.content, true);
            cell.transform.SetSiblingIndex(_dragSiblingIndex);
            cell.transform.position = cell.InitialPosition;
        }

		private void HandleCellStartDrag(DraggableCell cell, string id)
		{
			// DOKill(true) completes any running return tweens, which fires their
			// ResetToInitialPosition callbacks now. That frees the earlier placeholder before a
			// new one is created.
			KillRunningCellAnimations();

			// The index is read before reparenting, because moving the cell into the drag area
			// changes it.
			_dragSiblingIndex = cell.transform.GetSiblingIndex();
			cell.transform.SetParent(_benchView.DragArea, true);

			CreatePlayerPlaceholder(id);

            if (OnBenchPlayerStartDrag != null)
            {
                OnBenchPlayerStartDrag(cell, id);
            }
        }
        
		private void KillRunningCellAnimations()
		{
            foreach (BenchPlayerCell cell in _benchCells)
            {
                cell.transform.DOKill(true);
            }
		}

        private void HandleCellClick(DraggableCell cell, string id)
        {
            if (OnBenchPlayerClick != null)
            {
                OnBenchPlayerClick(cell, id);
            }
        }
        
        /// <summary>
        /// Handlers are removed before each cell goes back to the pool, because SetupBenchView
        /// subscribes again when the cell is reused. DetachChildren then unparents whatever is
        /// still in the content, and ReleaseAll frees any views the builder still holds. The method
        /// needs _benchView to be set.
        /// </summary>
        public void ClearBenchView()
        {
            foreach (var cell in BenchCells)
            {
                //Unregister Events
                cell.OnCellClick -= HandleCellClick;
                cell.OnCellStartDrag -= HandleCellStartDrag;
                cell.OnCellEndDrag -= HandleCellEndDrag;
                cell.OnCellDrag -= HandleCellDrag;

                ReleaseCompactPlayerView(cell);

                AssetPool.ReturnToPool(cell.gameObject);
            }

            var layoutGroup = _benchView.BenchScrollList.content;
            layoutGroup.DetachChildren();

            BenchCells.Clear();

            FormationPlayerViewBuilder.ReleaseAll();
        }

        /// <summary>
        /// The cell's old view is released first, so refilling the same cell does not leave its
        /// previous view held by the builder. The builder creates the new view and attaches it to
        /// the cell's container, and the condition element is then filled in.
        /// </summary>
        public void UpdateBenchCell(BenchPlayerCell benchCell, TeamPlayerData benchPlayer)
        {
            ReleaseCompactPlayerView(benchCell);

            ICompactPlayerView compactPlayerView;
            FormationPlayerViewBuilder
                .BuildForSquadAndTacticsBench(benchPlayer, out compactPlayerView)
                .ResizeAndAttachPlayerToContainer(compactPlayerView, benchCell.CompactPlayerViewContainer);
            UpdateCondition(benchPlayer, compactPlayerView.GetElement<ConditionElement>());

            benchCell.CompactPlayerView = compactPlayerView;
            benchCell.cellID = benchPlayer.ID;
            benchCell.Interactive = true;

            bool isNewPlayer = NewlyAddedPlayersModel.ContainsPlayer(benchPlayer.ID);
            benchCell.NewlyAddedPlayerContainer.SetActive(isNewPlayer);
        }

        public void UpdateCondition(TeamPlayerData player, ConditionElement conditionElement, bool animate = false)
        {
            var predictedCondition = ConditionUtil.PredictConditionForNextMatch(player);

            // The element receives the current condition, the predicted condition for the next
            // match, and 0f as the third argument.
            conditionElement.Setup(player.condition, predictedCondition, 0f);

            if (animate)
            {
                conditionElement.RenderWithAnimation();
            }
            else
            {
                conditionElement.Render();
            }
        }

        public bool IsBenchOpen()
        {
            return _benchIsOpen;
        }

        /// <summary>
        /// When the bench is already open, onComplete runs straight away instead of waiting on the
        /// animator, so callers still get their callback.
        /// </summary>
        public void OpenBench(Action onComplete = null)
        {
            // Workaround for T15222648: If the player clicked on the bench too fast then the state should not changed.
            if( _benchIsOpen )
            {
                if (onComplete != null)
                    onComplete();
                return;
            }

            _benchView.GetComponent<Animator>().SetBoolWithCallback("Open", true, onComplete);
            _benchIsOpen = true;
        }

        /// <summary>
        /// Closing takes no callback and does nothing when the bench is already closed.
        /// </summary>
        public void CloseBench()
        {
            if (!_benchIsOpen)
            {
                return;
            }

            _benchView.GetComponent<Animator>().SetBool("Open", false);
            _benchIsOpen = false;
        }

		/// <summary>
		/// Builds a non-interactive copy of the dragged player's cell and places it at the dragged
		/// cell's former index. It relies on _dragSiblingIndex, which HandleCellStartDrag sets
		/// first.
		/// </summary>
		private void CreatePlayerPlaceholder(string benchID)
		{
            TeamPlayerData dragPlayerData = UserTeam.PlayerByID(benchID);
            _placeholder = AssetPool.GetFromPool("SquadTactics/BenchPlayerCell");
			BenchPlayerCell benchCell = _placeholder.GetComponent<BenchPlayerCell>();

            Canvas.ForceUpdateCanvases();

			UpdateBenchCell(benchCell, dragPlayerData);
            benchCell.Interactive = false;

			_placeholder.transform.SetParent(_benchView.BenchScrollList.content, true);
			_placeholder.transform.SetSiblingIndex(_dragSiblingIndex);
			_placeholder.transform.localScale = Vector3.one;
		}

        /// <summary>
        /// Does nothing when no placeholder exists, so the reset path can call it whether or not
        /// one was created.
        /// </summary>
        private void ReturnPlaceholder()
        {
            if (_placeholder != null)
            {
                ReleaseCompactPlayerView(_placeholder.GetComponent<BenchPlayerCell>());
                AssetPool.ReturnToPool(_placeholder);
                _placeholder = null;
            }
        }

        /// <summary>
        /// Setting the field to null stops a later call from releasing the same view to the builder
        /// a second time.
        /// </summary>
        private void ReleaseCompactPlayerView(BenchPlayerCell cell)
        {
            if (cell.CompactPlayerView != null)
            {
                FormationPlayerViewBuilder.Release(cell.CompactPlayerView);
                cell.CompactPlayerView = null;
            }
        }
    }
}
