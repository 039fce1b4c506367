/*
 * Drives the squad and tactics screen by keeping an editable copy of the team formation in
 * FormationViewModel.viewFormation and rebuilding field and bench player widgets from it.
 * OnViewDidLoad creates the drag delegate and attaches slot groups and the shadow slot to it,
 * OnViewWillAppear subscribes to UI events, OnViewRendered builds the players and bench, and
 * OnViewWillDisappear undoes that work in reverse. Field handlers are shared between _squadPlayers
 * and dragDelegate.playerHandler, and both lists are cleared together. Saving dispatches the
 * edited and stored formations together, and discarding copies UserTeam.Formation back into the
 * view model. While the purchased-player task is active, a swap overlay restricts input to the new
 * bench player and the field players it may replace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Alsanor.Strange.Mediators;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Model;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UI.SquadTactics;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Image = UnityEngine.UI.Image;

namespace Alsanor.RoadToGlory.Mediators
{
    public class SquadTacticsMediator : Mediator<SquadTacticsView>
    {
        /// <summary>
        /// Largest distance, measured in a field player's local space, at which a dragged bench
        /// player still counts as over that field player; closer candidates win.
        /// </summary>
        private const float DropTargetMaxDistance = 300;
        /// <summary>
        /// Supplies the zone layout that SetupSlotGroups hands to each slot group according to its
        /// player type.
        /// </summary>
        private readonly GridZonePositions gridConfig = new GridZonePositions();

        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public IFormationViewModel FormationViewModel { get; set; }

        [Inject]
        public ChangeFormationSignal ChangeFormation { get; set; }

        [Inject]
        public ITacticsModel TacticsModel { get; set; }

        [Inject]
        public IAssetPool AssetPool { get; set; }

        [Inject]
        public IStarRatingRenderer StarRatingRenderer { get; set; }

        [Inject]
        public IAssetsCache AssetCache { get; set; }

        [Inject]
        public IEmblemDataModel EmblemDataModel { get; set; }

        [Inject]
        public IConditionUtil ConditionUtil { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public RestoreTeamConditionSignal RestoreTeamCondition { get; set; }
        
        [Inject]
        public IEconomyModel EconomyModel { get; set; }

        [Inject]
        public IFormationPlayerViewBuilder FormationPlayerViewBuilder { get; set; }
        
        [Inject]
        public IBenchViewRenderer BenchViewRenderer { get; set; }
        
        [Inject]
        public ITaskManager TaskManager { get; set; }
        
        [Inject]
        public ViewFormationHasChangedSignal ViewFormationHasChanged { get; set; }
        
        [Inject] public SwappedInBenchPlayerSignal SwappedInBenchPlayerSignal { get; set; }

        [Inject]
        public INewlyAddedPlayersModel NewlyAddedPlayersModel { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public ILocalizationHelper LocalizationHelper { get; set; }

        [Inject]
        public IAssetNameHelper AssetNameHelper { get; set; }

        [Inject]
        public IPromptUtil PromptUtil { get; set; }

        /// <summary>
        /// Created in OnViewDidLoad before the slot groups and shadow slot are attached to it, so
        /// every later setup step needs it to exist already.
        /// </summary>
        private FormationDragDelegate dragDelegate;
        /// <summary>
        /// Field player handlers built by SetupTeamPlayers, kept sorted by screen height by
        /// OrderPlayersSiblingOrderByPosition; this order also decides ties in TryToGetDropTarget.
        /// </summary>
        private List<PlayerDragHandler> _squadPlayers = new List<PlayerDragHandler>();
        /// <summary>
        /// Field player currently faded as the hover target of a bench drag; null when no target is
        /// highlighted.
        /// </summary>
        private PlayerDragHandler _currentDropTarget = null;

        /// <summary>
        /// The drag delegate must exist before slot groups and the shadow slot are assigned to it,
        /// so SetupDragDelegate runs second, after the view formation is seeded from the saved
        /// formation.
        /// </summary>
        public override void OnViewDidLoad()
        {
            SetOriginFormationToViewModel();
            SetupDragDelegate();
            SetupSlotGroups();
            SetupShadowPositionSlot();
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            DispatchViewTypeChange(Alsanor.RoadToGlory.View.ViewType.squad_and_tactics);
            AddListeners();
        }

        /// <summary>
        /// Players are built from the view formation here, so UpdateDragDelegate runs after
        /// SetupTeamPlayers to align handlers that now exist; the bench is set up last because the
        /// swap overlay looks up field handlers in _squadPlayers.
        /// </summary>
        public override void OnViewRendered()
        {
            UpdateSaveFormationView();
            SetupTeamPlayers();
            UpdateDragDelegate();
            UpdateTactics();
            UpdateRestTeamButton();
            SetupHeader();
            SetupBenchView();
        }

        /// <summary>
        /// Mirrors OnViewWillAppear and OnViewRendered so that RefreshView can run the whole cycle
        /// again without double subscriptions or leftover pooled widgets.
        /// </summary>
        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            RemoveListeners();
            ResetPlayerPool();
            ResetBenchView();
            // The newly added list survives while the purchased-player task is running, so the
            // swap overlay can still find the purchased player after a refresh.
            if (!TaskManager.IsTaskActive(TaskType.task_sub_purchased_player))
            {
                NewlyAddedPlayersModel.Clear();
            }
        }
        
        /// <summary>
        /// The saved formation is read before the dispatch, so FormationChanges receives the old
        /// and new layouts side by side.
        /// </summary>
        public void OnSaveChanges()
        {
            Dictionary<string, GridPoint> lastFormation = UserTeam.Formation;
            Dictionary<string, GridPoint> newFormation = FormationViewModel.viewFormation;

            ChangeFormation.Dispatch(new FormationChanges(newFormation, lastFormation));
            Track("formation_save");
            UpdateTeamStarRating();
            UpdateSwapPlayerOverlay();
        }
        
        /// <summary>
        /// The view model is reset first, because the rebuilt players, the save panel check and the
        /// bench contents are all derived from viewFormation.
        /// </summary>
        public void OnDiscardChanges()
        {
            Track("formation_cancel");
            SetOriginFormationToViewModel();
            ResetPlayerPool();
            SetupTeamPlayers();
            ResetFormation();
            UpdateSaveFormationView();
            RefreshBenchView();
            UpdateSwapPlayerOverlay();
            UpdateTeamStarRating();
        }

        public override void UpdateLocalization()
        {
            view.ConditionLabel.text = localization.GetText("squad_condition");
            view.RatingLabel.text = localization.GetText("squad_rating");
            view.BenchButton.GetLabel().text = localization.GetText("squad_bench_button");
            view.TacticsButton.GetLabel().text = localization.GetText("squad_tactics_button");
            
            view.RestButton.Configure(localization.GetText("squad_rest_team"),
                AssetCache.GetSpriteByName(AssetNameHelper.GetEconomyIconName(EconomyType.resting_tokens)));
        }

        /// <summary>
        /// Bringing the overlay to the last sibling draws it above the field players and bench
        /// before its visibility is decided.
        /// </summary>
        private void UpdateSwapPlayerOverlay()
        {
            view.SwapPlayersOverlay.transform.SetAsLastSibling();
            var newPlayerIds = NewlyAddedPlayersModel.GetPlayerIds();
            
            // Outside the swap case this call restores full alpha, interactivity and drop targets
            // for everyone, then hides the overlay.
            if (!HasPurchasedPlayerToSwap())
            {
                UpdateBlockingPlayers();
                view.SwapPlayersOverlay.SetVisible(false);
                return;
            }
            
            // Only the newly added player can be swapped in
            var firstNewPlayerId = newPlayerIds[0];
            var firstNewPlayer = UserTeam.BenchPlayerData().First(x => x.ID == firstNewPlayerId);
            var benchCell = BenchViewRenderer.BenchCells.Find(x => x.cellID == firstNewPlayerId);
            // Candidates share the new player's position and are sorted by ascending rawLevel, so
            // index 0 below is the weakest matching field player.
            var blockedFieldPlayers = GetFieldSquadPlayersByType(firstNewPlayer.position);
            UpdateBlockingPlayers(blockedFieldPlayers.Select(x => x.PlayerId).ToList(), firstNewPlayerId);

            // Set tutorial targets
            if (!view.SwapPlayersOverlay.HasTargets)
            {
                view.SwapPlayersOverlay.InitializeTargets(benchCell.GetComponent<RectTransform>(),
                    blockedFieldPlayers[0].GetComponent<RectTransform>());
            }
            view.SwapPlayersOverlay.SetVisible(true);
        }

        /// <summary>
        /// True only while the purchased-player task is active, at least one new player is listed,
        /// and the first new player has no field handler in _squadPlayers yet.
        /// </summary>
        private bool HasPurchasedPlayerToSwap()
        {
            var purchasedPlayerFlow = TaskManager.IsTaskActive(TaskType.task_sub_purchased_player);
            var newPlayersIds = NewlyAddedPlayersModel.GetPlayerIds();
            if (purchasedPlayerFlow)
            {
                if (newPlayersIds.Count == 0)
                {
                    return false;
                }
                if (_squadPlayers.Find(x => x.PlayerId == newPlayersIds[0]) == null)
                {
                    return true;   
                }
                return false;
            }
            return  false;
        }
        
        // Only the given field and bench players stay interactive while a purchased player is waiting to be swapped in
        private void UpdateBlockingPlayers(List<string> fieldPlayerIdsToSwap = null, string benchPlayerIdToSwap = "")
        {
            if (fieldPlayerIdsToSwap == null)
            {
                fieldPlayerIdsToSwap = new List<string>();
            }
            // The mode is recomputed here, so calling this method with no arguments outside the
            // swap case restores every field player and bench cell.
            var purchasedPlayerFlow = HasPurchasedPlayerToSwap();
            foreach (var player in _squadPlayers)
            { 
                // Purchase Flow Section
                bool newState = !purchasedPlayerFlow;
                player.CompactPlayerView.SetInteractable(newState);
                if (purchasedPlayerFlow)
                {
                    var isInFormationGoal = fieldPlayerIdsToSwap.Contains(player.PlayerId);
                    player.CompactPlayerView.SetAlpha(isInFormationGoal ? 1f : 0.5f, false);
                    player.IsAllowedDropTarget = isInFormationGoal;
                }
                else
                {
                    player.CompactPlayerView.SetAlpha(1, false);
                    player.IsAllowedDropTarget = true;
                }
            }
            foreach (var benchCell in BenchViewRenderer.BenchCells)
            {
                // Purchase Flow Section
                bool newState = !purchasedPlayerFlow || benchPlayerIdToSwap.Equals(benchCell.cellID);
                benchCell.CompactPlayerView.SetInteractable(newState);
                benchCell.CompactPlayerView.SetAlpha(newState ? 1f : 0.5f, false);
                benchCell.Interactive = newState;
            }
        }
        
        /// <summary>
        /// Uses the saved active players rather than the view formation, orders them weakest first
        /// by rawLevel, and maps each to its field handler in _squadPlayers; a player without a
        /// handler maps to null.
        /// </summary>
        private List<PlayerDragHandler> GetFieldSquadPlayersByType(PlayerTypes position)
        {
            var playersByPosition = UserTeam.ActivePlayerData().Where(x => x.position == position).ToList();
            if (playersByPosition.IsNullOrEmptyCollection())
            {
                Debug.LogError($"There is no players in formation with type {position} this shouldn't happen!");
                return null;
            }
            playersByPosition = playersByPosition.OrderBy(x => x.rawLevel).ToList();
            return playersByPosition.Select(player => _squadPlayers.Find(x => x.PlayerId == player.ID)).ToList();
        }
        
        /// <summary>
        /// Highlights the slot group matching the dragged bench player's position;
        /// OnBenchPlayerEndDrag turns the same group off.
        /// </summary>
        private void OnBenchPlayerStartDrag(DraggableCell cell, string playerId)
        {
            // Highlight matching positions group players
            TeamPlayerData playerData = UserTeam.PlayerByID(playerId);
            dragDelegate.HighlightPlayerSlotGroup(playerData.position, true);
        }

        /// <summary>
        /// Returning early when the hovered target is unchanged avoids restarting the fade tween on
        /// every drag event.
        /// </summary>
        private void OnBenchPlayerDrag(DraggableCell cell, string benchPlayerId, PointerEventData eventData)
        {
            // Highlight position where cell will be swapped
            var hoverPlayerDragHandler = TryToGetDropTarget(eventData.position);
            if (hoverPlayerDragHandler != null)
            {
                if (hoverPlayerDragHandler == _currentDropTarget)
                {
                    return;
                }
                ResetCurrentDropTarget();
                SetCurrentDropTarget(hoverPlayerDragHandler);
    
            }
            else
            {
                ResetCurrentDropTarget();
            }
        }

        /// <summary>
        /// Fades the target to 0.3 alpha over 0.2 seconds to mark where the bench player would
        /// land.
        /// </summary>
        private void SetCurrentDropTarget(PlayerDragHandler playerDragView)
        {
            _currentDropTarget = playerDragView;
            _currentDropTarget.CanvasGroup.DOFade(0.3f, 0.2f);
        }
        
        /// <summary>
        /// Fades the previous target back to full alpha; safe to call when no target is set.
        /// </summary>
        private void ResetCurrentDropTarget()
        {
            if (_currentDropTarget != null)
            {
                _currentDropTarget.CanvasGroup.DOFade(1, 0.2f);
                _currentDropTarget = null;
            }
        }

        /// <summary>
        /// Bench clicks are ignored during the purchased-player task so the detail view cannot
        /// interrupt the swap.
        /// </summary>
        private void OnBenchPlayerClick(DraggableCell cell, string playerId)
        {
            if (TaskManager.IsTaskActive(TaskType.task_sub_purchased_player))
                return;
            
            OnClickPlayer(playerId);
        }

        /// <summary>
        /// A drop swaps only when a valid field target lies within DropTargetMaxDistance; otherwise
        /// the bench cell is returned to its place with the flag set to true.
        /// </summary>
        private void OnBenchPlayerEndDrag(DraggableCell cell, string benchPlayerId, PointerEventData eventData)
        {
            TeamPlayerData renderPlayer = UserTeam.PlayerByID(benchPlayerId);
            dragDelegate.HighlightPlayerSlotGroup(renderPlayer.position, false);
            
            var dropTarget = TryToGetDropTarget(eventData.position);
            bool found = dropTarget != null;

            if (found)
            {
                // The drop target is looked up again at the release position rather than taken
                // from _currentDropTarget, so the last pointer position decides the swap.
                SwapInBenchPlayer(cell, renderPlayer, dropTarget);
            }
            else
            {
                BenchViewRenderer.ReturnCellToInitialPosition(cell, true);
            }

            ResetCurrentDropTarget();
        }

        /// <summary>
        /// The bench cell is put back in place and then filled with the outgoing field player's
        /// data inside ReplaceActivePlayerWithBenchPlayer.
        /// </summary>
        private void SwapInBenchPlayer(DraggableCell benchCell, TeamPlayerData benchPlayer, PlayerDragHandler fieldPlayerDragHandler)
        {
            BenchViewRenderer.ReturnCellToInitialPosition(benchCell, false);
            ReplaceActivePlayerWithBenchPlayer(fieldPlayerDragHandler, benchCell, benchPlayer);
            UpdateTeamStarRating();
            OrderPlayersSiblingOrderByPosition();

            // In the purchased-player task the overlay is re-evaluated, so once the new player is
            // on the field it is hidden and normal input returns.
            if (TaskManager.IsTaskActive(TaskType.task_sub_purchased_player))
            {
                UpdateSwapPlayerOverlay();
            }
            
            SwappedInBenchPlayerSignal.Dispatch();
        }

        /// <summary>
        /// A player in the right slot gets a white name and its position badge; otherwise a red
        /// name and the wrong-position badge.
        /// </summary>
        private void UpdatePositionStatus(PlayerTypes position, ICompactPlayerView playerView, bool isRightPosition)
        {
            if (isRightPosition)
            {
                playerView.GetElement<NameElement>().SetColor(Color.white);
                playerView.GetElement<PositionElement>().Setup(position);
            }
            else
            {
                playerView.GetElement<NameElement>().SetColor(Color.red);
                playerView.GetElement<PositionElement>().SetupWrongPosition();
            }
        }
        
        /// <summary>
        /// The pointer position is treated as a world point and converted into each handler's local
        /// space, so the distance is from that handler's pivot. Example: handlers at 120 and 80
        /// give the 80 one; nothing under 300 gives null. Equal distances keep the earlier handler
        /// in _squadPlayers.
        /// </summary>
        private PlayerDragHandler TryToGetDropTarget(Vector2 position)
        {
            var minDistance = DropTargetMaxDistance;
            PlayerDragHandler hoverPlayerDragHandler = null;
            foreach (var playerDragHandler in _squadPlayers)
            {
                if (!playerDragHandler.IsAllowedDropTarget)
                {
                    continue;
                }
                
                RectTransform rectTransform = playerDragHandler.RectTransform;
                Vector2 relativePos = rectTransform.InverseTransformPoint(position);
                var distance = Math.Abs(relativePos.magnitude);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    hoverPlayerDragHandler = playerDragHandler;
                }
            }

            return hoverPlayerDragHandler;
        }
        
        /// <summary>
        /// The field handler keeps its slot and group; only the player shown in it changes. The
        /// outgoing id is read before the handler is rebuilt for the bench player.
        /// </summary>
        private void ReplaceActivePlayerWithBenchPlayer(PlayerDragHandler fieldPlayerDragHandler, DraggableCell benchCell, TeamPlayerData benchPlayer)
        {
            string playerToSubstitute = fieldPlayerDragHandler.PlayerId;
            TeamPlayerData fieldPlayer = UserTeam.PlayerByID(playerToSubstitute);
            // The slot group's type, not the player's own position, decides whether the incoming
            // player is placed correctly below.
            PlayerTypes fieldSlotType = fieldPlayerDragHandler.ParentGroup.groupType;
            
            // Update Bench Cell
            BenchViewRenderer.UpdateBenchCell(benchCell as BenchPlayerCell, fieldPlayer);
            
            // Update FieldPlayer on view
            FormationPlayerViewBuilder.Release(fieldPlayerDragHandler.CompactPlayerView);
            // The old compact view is released to the builder first, then a new one is built for
            // the bench player in the same container.
            fieldPlayerDragHandler.UpdateWithTeamPlayer(FormationPlayerViewBuilder, benchPlayer, view.SquadPlayersContainer);
            
            // Update FieldPlayer on ViewFormation
            FormationViewModel.SubstitutePlayer(playerToSubstitute, benchPlayer.ID);
            
            OrderPlayersSiblingOrderByPosition();
            UpdatePositionStatus(benchPlayer.position, fieldPlayerDragHandler.CompactPlayerView, fieldSlotType == benchPlayer.position);
        }

        /// <summary>
        /// Handlers added here are removed in ResetBenchView; both run on every RefreshView cycle.
        /// </summary>
        private void SetupBenchView()
        {
            // Subscribe events
            BenchViewRenderer.OnBenchPlayerClick += OnBenchPlayerClick;
            BenchViewRenderer.OnBenchPlayerEndDrag += OnBenchPlayerEndDrag;
            BenchViewRenderer.OnBenchPlayerStartDrag += OnBenchPlayerStartDrag;
            BenchViewRenderer.OnBenchPlayerDrag += OnBenchPlayerDrag;
            
            // Initial setup
            BenchViewRenderer.SetupBenchView(view.BenchView, UserTeam.BenchPlayerData(FormationViewModel.viewFormation));
            view.BenchButton.GetComponent<Image>().color = Color.white;
            
            // Check if player is in purchase task
            var purchasedFlow = TaskManager.IsTaskActive(TaskType.task_sub_purchased_player);
            if (!purchasedFlow)
            {
                view.SwapPlayersOverlay.SetVisible(false);
            }
            
            // The bench opens automatically when new players exist; during the purchased-player
            // task the overlay is set up only once the bench has opened, since it targets a bench
            // cell.
            if (NewlyAddedPlayersModel.HasNewPlayers)
            {
                if (purchasedFlow)
                {
                    SetBenchState(true, UpdateSwapPlayerOverlay);
                }
                else
                {
                    SetBenchState(true);
                }
            }
            else
            {
                SetBenchState(false);
            }
        }
        
        /// <summary>
        /// Rebuilds bench cells from the current view formation without touching subscriptions or
        /// bench open state.
        /// </summary>
        private void RefreshBenchView()
        {
            BenchViewRenderer.SetupBenchView(view.BenchView, UserTeam.BenchPlayerData(FormationViewModel.viewFormation));
        }

        /// <summary>
        /// Closing the bench here goes through SetBenchState, so during FTUE the bench is left
        /// open.
        /// </summary>
        private void ResetBenchView()
        {
            BenchViewRenderer.ClearBenchView();
            SetBenchState(false);
            BenchViewRenderer.OnBenchPlayerClick -= OnBenchPlayerClick;
            BenchViewRenderer.OnBenchPlayerEndDrag -= OnBenchPlayerEndDrag;
            BenchViewRenderer.OnBenchPlayerStartDrag -= OnBenchPlayerStartDrag;
            BenchViewRenderer.OnBenchPlayerDrag -= OnBenchPlayerDrag;
        }
        
        /// <summary>
        /// Shows either the not-rested or the rested container. Example: 3 required condition packs
        /// shows the not-rested container with cost "3"; 0 shows the rested one and leaves the cost
        /// unchanged.
        /// </summary>
        private void UpdateRestTeamButton()
        {
            int numberOfRequiredConditions = ConditionUtil.RequiredNumberOfConditionPacksForTeam(UserTeam.ActivePlayerData());
            view.PlayersNotRestedContainer.gameObject.SetActive(numberOfRequiredConditions > 0);
            view.PlayersRestedContainer.gameObject.SetActive(numberOfRequiredConditions <= 0);
            if (numberOfRequiredConditions > 0)
            {
                view.RestButton.SetCost(numberOfRequiredConditions.ToString());
            }
        }

        /// <summary>
        /// formationIsReady is true when every field handler is in the correct position, which
        /// includes the case of no handlers at all.
        /// </summary>
        private void Track(string callerId)
        {
            bool formationIsReady = _squadPlayers.All(playerDragHandler => playerDragHandler.IsPlayerInCorrectPosition);
            TrackingService.TrackEvent(callerId, new object[] { formationIsReady });
        }

        private void SetupDragDelegate()
        {
            dragDelegate = new FormationDragDelegate(FormationViewModel);
        }

        /// <summary>
        /// Each slot group receives the zone layout for its own player type before the delegate
        /// takes over the group list.
        /// </summary>
        private void SetupSlotGroups()
        {
            var groups = view.GetGroupHandler();
            foreach (var group in groups)
            {
                group.gridConfig = gridConfig.ZoneForType(group.groupType);
            }
            dragDelegate.groupHandler = groups;
        }

        /// <summary>
        /// The shadow slot is placed at sibling index 0 so it renders beneath the field players,
        /// and starts hidden until a drag shows it.
        /// </summary>
        private void SetupShadowPositionSlot()
        {
            var res = Resources.Load("SquadTactics/ShadowPositionSlot");
            var obj = (GameObject) Object.Instantiate(res);
            obj.transform.SetParent(view.SquadPlayersContainer, false);
            obj.SetActive(false);
            obj.transform.SetSiblingIndex(0);
            dragDelegate.shadow = obj.GetComponent<ShadowDragHandler>();
        }

        /// <summary>
        /// Subscribed here after players exist and unsubscribed in RemoveListeners, so each render
        /// cycle pairs with one disappear.
        /// </summary>
        private void UpdateDragDelegate()
        {
            dragDelegate.AddListener();
            dragDelegate.AlignPlayers();
        }

        private void SetupHeader()
        {
            UpdateTeamStarRating();
            view.TeamLogoIcon.sprite = EmblemDataModel.GetUserEmblem();
        }
        
        /// <summary>
        /// Rates the players in the view formation, so the header reflects unsaved swaps and is
        /// reset on discard.
        /// </summary>
        private void UpdateTeamStarRating()
        {
            var ids = new List<string>(FormationViewModel.viewFormation.Keys);
            IList<TeamPlayerData> renderPlayers = UserTeam.TeamFilteredByIDs(ids);
            StarRatingRenderer.Render(view.RatingQualityIcon, renderPlayers, false);
        }
        
        private void UpdateTactics()
        {
            // The label updates on every render, but the icon keeps its previous sprite when no
            // matching asset is found.
            view.SelectedTacticLabel.text = localization.GetText(TacticsModel.SelectedTactic.ShortNameKey);
            var iconName = AssetNameHelper.GetTacticIconName(TacticsModel.SelectedTactic.Type);

            var icon = AssetCache.GetSpriteByName(iconName);
            if (icon != null)
            {
                view.SelectedTacticIcon.sprite = icon;
            }
        }

        /// <summary>
        /// Tears down both handler lists together: compact views go back to the builder, handlers
        /// leave their groups and return to the asset pool, then the delegate's list is emptied.
        /// </summary>
        private void ResetPlayerPool()
        {
            FormationPlayerViewBuilder.ReleaseAll();
            _squadPlayers.Clear();

            foreach (var playerDragHandler in dragDelegate.playerHandler)
            {
                playerDragHandler.ParentGroup.RemoveChild(playerDragHandler);

                AssetPool.ReturnToPool(playerDragHandler.gameObject);
            }

            dragDelegate.playerHandler.Clear();
        }

        private void SetOriginFormationToViewModel()
        {
            FormationViewModel.SetViewFormation(UserTeam.Formation);
        }

        private void ResetFormation()
        {
            dragDelegate.UpdateHandlerToPosition();
            dragDelegate.AlignPlayers();
            OrderPlayersSiblingOrderByPosition();
        }

        /// <summary>
        /// One pooled widget per view formation entry; the grid point is copied before being handed
        /// to the delegate. The goalkeeper spot cannot be dragged.
        /// </summary>
        private void SetupTeamPlayers()
        {
            foreach (KeyValuePair<string, GridPoint> keyValuePair in FormationViewModel.viewFormation)
            {
                TeamPlayerData renderPlayer = UserTeam.PlayerByID(keyValuePair.Key);
                GridPoint gridPosition = new GridPoint(keyValuePair.Value);

                var playerGO = AssetPool.GetFromPool("SquadTactics/SquadPlayer");
                playerGO.transform.SetParent(view.SquadPlayersContainer, false);
                playerGO.transform.localScale = Vector3.one;
                var playerDragHandler = playerGO.GetComponent<PlayerDragHandler>();
                playerDragHandler.UpdateWithTeamPlayer(FormationPlayerViewBuilder, renderPlayer, view.SquadPlayersContainer);
                dragDelegate.AddDragHandlerAtPosition(playerDragHandler, gridPosition);
                playerDragHandler.IsDraggable = !gridPosition.Equals(Constants.GOAL_POSITION);
                _squadPlayers.Add(playerDragHandler);

                UpdatePositionStatus(renderPlayer.position, playerDragHandler.CompactPlayerView, playerDragHandler.IsPlayerInCorrectPosition);
            }

            // Condition bars and sibling order are refreshed once after all handlers exist, since
            // both span the whole squad.
            UpdatePlayerConditionBars();
            OrderPlayersSiblingOrderByPosition();
        }

        /// <summary>
        /// Sorts by screen height descending and applies that as sibling order, so lower players
        /// draw on top. Example: y of 500, 300 and 100 get indices 0, 1 and 2, and the one at 100
        /// renders last.
        /// </summary>
        private void OrderPlayersSiblingOrderByPosition()
        {
            _squadPlayers = _squadPlayers.OrderByDescending(x => x.RectTransform.position.y).ToList();
            for (int i = 0; i < _squadPlayers.Count; i++)
            {
                _squadPlayers[i].RectTransform.SetSiblingIndex(i);
            }
        }

        /// <summary>
        /// Back navigation is blocked while the save or discard panel is open, so unsaved edits are
        /// resolved first.
        /// </summary>
        public override void OnBackButtonClicked()
        {
            if (!view.SaveTransitionProxy.IsOpen())
            {
                base.OnBackButtonClicked();
            }
        }

        /// <summary>
        /// After the detail view reports back, the whole screen is rebuilt in case the player
        /// changed.
        /// </summary>
        private void OnClickPlayer(string playerId)
        {
            ViewManager.OpenView(ViewType.squad_player_detail, playerId, callback =>
            {
                RefreshView();
            });
        }

        /// <summary>
        /// Replays the lifecycle to rebuild all widgets from current data; OnViewWillDisappear also
        /// clears the newly added list unless the purchased-player task is running.
        /// </summary>
        private void RefreshView()
        {
            OnViewWillDisappear();
            OnViewWillAppear();
            OnViewRendered();
        }

        private void OnTacticsClick()
        {
            ViewManager.OpenView(ViewType.tactics_select, c =>
            {
                RefreshView();
            });
        }

        /// <summary>
        /// Runs on every view model formation change and after discards, opening the panel when
        /// viewFormation differs from the saved formation.
        /// </summary>
        private void UpdateSaveFormationView()
        {
            if (FormationHasChanges())
            {
                OpenSaveFormationView();
            }
            else
            {
                CloseSaveFormationView();
            }
        }

        /// <summary>
        /// The open check prevents reopening the panel and re-dispatching true on each further
        /// change.
        /// </summary>
        private void OpenSaveFormationView()
        {
            if (!view.SaveTransitionProxy.IsOpen())
            {
                view.SaveFormationView.gameObject.SetActive(true);
                view.SaveTransitionProxy.OpenView(null);
                ViewFormationHasChanged.Dispatch(true);
            }
        }

        /// <summary>
        /// The false dispatch waits until the close transition finishes and the panel object is
        /// disabled.
        /// </summary>
        private void CloseSaveFormationView()
        {
            if (view.SaveTransitionProxy.IsOpen())
            {
                view.SaveTransitionProxy.CloseView(() =>
                {
                    view.SaveFormationView.gameObject.SetActive(false);
                    ViewFormationHasChanged.Dispatch(false);
                });
            }
        }

        /// <summary>
        /// Walks only the view formation: an id missing from the saved formation or a differing
        /// grid point counts as a change. Example: a player moved from one grid point to another
        /// returns true at that entry.
        /// </summary>
        private bool FormationHasChanges()
        {
            foreach (KeyValuePair<string, GridPoint> pair in FormationViewModel.viewFormation)
            {
                GridPoint gridPoint;
                if (!UserTeam.Formation.TryGetValue(pair.Key, out gridPoint))
                {
                    return true;
                }

                // The static Equals handles null values before deferring to GridPoint's own
                // Equals.
                if (!Equals(pair.Value, gridPoint))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each subscription here has a matching removal in RemoveListeners, which relies on the
        /// same handler instances.
        /// </summary>
        private void AddListeners()
        {
            view.TacticsButton.onClick.AddListener(OnTacticsClick);
            view.TopBarTacticsButton.onClick.AddListener(OnTacticsClick);
            dragDelegate.ClickPlayer += OnClickPlayer;
            dragDelegate.OnPlayerEndDrag += OnPlayerEndDrag;
            view.RestButton.OnConfirmClicked += HandleRestTeamClicked;
            view.SaveFormationView.applyChangesButton.onClick.AddListener(OnSaveChanges);
            view.SaveFormationView.discardChangesButton.onClick.AddListener(OnDiscardChanges);
            FormationViewModel.OnFormationChange += UpdateSaveFormationView;
            view.BenchButton.onClick.AddListener(OnBenchToggleButtonClicked);
            view.BenchView.CloseButton.onClick.AddListener(OnCloseBenchButtonClicked);
        }

        private void RemoveListeners()
        {
            dragDelegate.RemoveListener();
            view.TacticsButton.onClick.RemoveListener(OnTacticsClick);
            view.TopBarTacticsButton.onClick.RemoveListener(OnTacticsClick);
            dragDelegate.ClickPlayer -= OnClickPlayer;
            dragDelegate.OnPlayerEndDrag -= OnPlayerEndDrag;
            view.RestButton.OnConfirmClicked -= HandleRestTeamClicked;
            view.SaveFormationView.applyChangesButton.onClick.RemoveListener(OnSaveChanges);
            view.SaveFormationView.discardChangesButton.onClick.RemoveListener(OnDiscardChanges);
            FormationViewModel.OnFormationChange -= UpdateSaveFormationView;
            view.BenchButton.onClick.RemoveListener(OnBenchToggleButtonClicked);
            view.BenchView.CloseButton.onClick.RemoveListener(OnCloseBenchButtonClicked);
        }

        private void OnBenchToggleButtonClicked()
        {
            SetBenchState(!BenchViewRenderer.IsBenchOpen());
        }

        /// <summary>
        /// The bench button is tinted light grey while open and white while closed; closing is
        /// skipped during FTUE, but the button still turns white.
        /// </summary>
        private void SetBenchState(bool open, Action openCallback = null)
        {
            var benchButtonImage = view.BenchButton.GetComponent<Image>();
            benchButtonImage.color = open ? new Color(0.8f, 0.8f, 0.8f) : Color.white;

            if (open)
            {
                BenchViewRenderer.OpenBench(openCallback);
            }
            else if(!UserController.IsFTUE())
            {
                BenchViewRenderer.CloseBench();
            }
        }

        private void OnCloseBenchButtonClicked()
        {
            SetBenchState(false);
        }

        /// <summary>
        /// After a field drag, re-sorts draw order for the new heights and updates the name colour
        /// and badge for the dropped player.
        /// </summary>
        private void OnPlayerEndDrag(PlayerDragHandler player)
        {
            OrderPlayersSiblingOrderByPosition();
            UpdatePositionStatus(UserTeam.PlayerByID(player.PlayerId).position, player.CompactPlayerView,
                player.IsPlayerInCorrectPosition);
        }

        /// <summary>
        /// Example: 2 resting tokens against 3 required packs opens the purchase prompt and
        /// dispatches nothing; with enough tokens the signal restores condition and the callback
        /// refreshes the button and bars.
        /// </summary>
        private void HandleRestTeamClicked()
        {
            if (EconomyModel.restingTokens < ConditionUtil.RequiredNumberOfConditionPacksForTeam(UserTeam.ActivePlayerData()))
            {
                PromptUtil.ShowPurchasePrompt(EconomyType.resting_tokens, InsufficientFundsType.rest_player, null);
                return;
            }

            RestoreTeamCondition.Dispatch(() =>
            {
                UpdateRestTeamButton();
                UpdatePlayerConditionBars();
            });
        }

        /// <summary>
        /// Iterates the delegate's handler list rather than _squadPlayers; both contain the same
        /// handlers after SetupTeamPlayers, and each bar shows the predicted condition for the next
        /// match.
        /// </summary>
        private void UpdatePlayerConditionBars()
        {
            foreach (PlayerDragHandler handler in dragDelegate.playerHandler)
            {
                TeamPlayerData renderPlayer = UserTeam.PlayerByID(handler.PlayerId);
                float nextMatchCondition = ConditionUtil.PredictConditionForNextMatch(renderPlayer);
                handler.UpdateConditionElement(renderPlayer, nextMatchCondition, true);
            }
        }
    }
}
