/*
 * Drives a popup in which the user prepares a scheduled match in three steps: marking opponent
 * players, choosing the team tempo and choosing the tackling style. On appearing it reads the
 * PostMatchVO payload, looks up the matching schedule, restores saved choices or resets them, and
 * places pooled opponent pieces on the marking field. Only then does it attach listeners; the
 * user's own player views are built later, once the view has rendered. The current choices live in
 * mediator fields and in the marked state of the opponent pieces, and every change ends in
 * RefreshStepElements, which decides which steps, pages and buttons are open. Finishing copies the
 * choices into the schedule and dispatches a save signal, and disappearing returns all pieces and
 * clears the lists so the next appearance starts from scratch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;
using UnityEngine;
using UnityEngine.UI;
using ViewType = Alsanor.RoadToGlory.View.ViewType;

namespace Alsanor.RoadToGlory.Mediators
{
    public class MatchSetupMediator : Mediator<MatchSetupView>
    {
        /// <summary>
        /// Set only when the payload is a PostMatchVO; OnViewWillAppear reads it right after
        /// without a null check, so the popup must be opened with that payload.
        /// </summary>
        private PostMatchVO _matchData;
        /// <summary>
        /// The schedule for the payload's match, looked up by match id. Many helpers below read
        /// this field directly, including RefreshStepElements and GetOpponentEmblemId, so it must
        /// be set before any of them run.
        /// </summary>
        private MatchSchedule _schedule;

        /// <summary>
        /// The current step; its integer value is used as both the scroll-page index and the
        /// top-bar index.
        /// </summary>
        private MatchSetupStep AtStep;

        private List<ConditionElement> conditionElements = new List<ConditionElement>();
        /// <summary>
        /// Lets UpdateConditionBars find the squad player behind each condition element when the
        /// tempo changes.
        /// </summary>
        private Dictionary<ConditionElement, TeamPlayerData> conditionElementsToPlayersMapping = new Dictionary<ConditionElement, TeamPlayerData>();

        private List<TacklingStyleElement> _tacklingStyleElements = new List<TacklingStyleElement>();

        private List<MarkablePlayer> _markableOpponents = new List<MarkablePlayer>();
        /// <summary>
        /// Maps each opponent piece back to its PlayerVO so UpdateMarkedPlayers can read the
        /// player's type.
        /// </summary>
        private Dictionary<MarkablePlayer, PlayerVO> markableOpponentsToPlayersMapping = new Dictionary<MarkablePlayer, PlayerVO>();

        /// <summary>
        /// The working choices, which the schedule keeps only when SaveAndDismiss runs. NotSet
        /// means the step is not yet done.
        /// </summary>
        private MatchTacklingStyle tacklingStyle = MatchTacklingStyle.NotSet;
        private MatchTempoIntensity tempoIntensity = MatchTempoIntensity.NotSet;

        [Inject] public IMatchScheduleFacade scheduleFacade { get; set; }
        [Inject] public IAssetsCache cache { get; set; }
        [Inject] public IUserTeam UserTeam { get; set; }
        [Inject] public IAssetPool assetPool { get; set; }
        [Inject] public IUserController userController { get; set; }
        [Inject] public SaveMatchSetupSignal saveMatchSetup { get; set; }

        [Inject] public IEmblemDataModel EmblemDataModel { get; set; }
        [Inject] public IStarRatingRenderer starRatingRenderer { get; set; }
        [Inject] public IConditionUtil conditionUtil { get; set; }
        [Inject] public ITrackingService trackingService { get; set; }
        
        [Inject] public IGridHelper GridHelper { get; set; }
        
        [Inject] public IFormationPlayerViewBuilder FormationPlayerViewBuilder { get; set; }
        [Inject] public IStarRatingRenderer StarRatingRenderer { get; set; }
        
        [Inject] public LoadUserProfileSignal LoadProfileSignal { get; set; }
        [Inject] public IUserController UserController { get; set; }
        [Inject] public LoadPracticeUserProfileSignal LoadPracticeUserProfileSignal { get; set; }
        [Inject] public FinishedMatchSetupStepSignal FinishedMatchSetupStepSignal { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        /// <summary>
        /// The order of steps matters here. The payload must be read first, because everything
        /// after it uses _matchData and _schedule. The saved choices are applied before
        /// AddListeners, so setting a toggle's isOn here does not run the mediator's toggle
        /// handlers a second time.
        /// </summary>
        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            // Fills _matchData and _schedule.
            RecievePayload();

            ScrollToFirstIndex();

            UpdateWithMatchSchedule(_schedule);

            Team opponentTeam = GetOpponentTeam(_matchData.match);
            UpdateOpponentFormation(opponentTeam, IsOpponentTeamHome(_matchData.match));

            // The true argument and the full player lists of both teams are passed to the star
            // renderer for the header ratings.
            StarRatingRenderer.Render(view.HomeTeamRating, _matchData.match.homeTeam.players, true);
            StarRatingRenderer.Render(view.AwayTeamRating, _matchData.match.awayTeam.players, true);

            AddListeners();

        }

        /// <summary>
        /// Any payload of another type leaves both fields as they were.
        /// </summary>
        private void RecievePayload()
        {
            if (payload is PostMatchVO)
            {
                _matchData = (PostMatchVO)payload;
                _schedule = scheduleFacade.MatchProvider.GetScheduleByID(_matchData.match.matchId);
            }
        }

        /// <summary>
        /// Fills conditionElements and _tacklingStyleElements; until this runs, the tempo and
        /// tackle updates loop over empty lists.
        /// </summary>
        public override void OnViewRendered()
        {
            // Setup squad players on field after the animation of the view transition finished 
            SetupPlayerFormation();
        }

        /// <summary>
        /// Undoes every piece of per-appearance state. The lists and mappings are filled again on
        /// the next appearance with Dictionary.Add, which throws on a key that is already present,
        /// so clearing them here is required.
        /// </summary>
        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();

            // Releases the user's player views built for the tempo and tackle fields; the elements
            // cached in the lists below belong to those views.
            FormationPlayerViewBuilder.ReleaseAll();
            RemoveSelectableOpponents();

            conditionElementsToPlayersMapping.Clear();
            conditionElements.Clear();

            _tacklingStyleElements.Clear();
        
            RemoveListeners();
        }

        // --------- Interactions

        private void AddListeners()
        {
            // Swipes and top-bar taps both lead to SetStep, so the step follows whichever control
            // the user moved.
            view.topButtonBar.OnButtonClick += HandleOnButtonClick;
            view.scrollBar.OnAnimationStart += HandleOnSwipeComplete;

            view.cancelButton.onClick.AddListener(OnCancel);
            view.continueButton.onClick.AddListener(OnContinueButtonClicked);
            view.completeButton.onClick.AddListener(OnCompleteButtonClicked);

            // The lambdas read _schedule when clicked, not when added, so they always use the
            // schedule of the current appearance.
            view.homeProfileButton.onClick.AddListener(() => { HandleProfileButtonClicked(_schedule.HomeTeam.ID); });
            view.awayProfileButton.onClick.AddListener(() => { HandleProfileButtonClicked(_schedule.AwayTeam.ID); });

            AddToggleListener();
        }

        private void RemoveListeners()
        {
            view.topButtonBar.OnButtonClick -= HandleOnButtonClick;
            view.scrollBar.OnAnimationStart -= HandleOnSwipeComplete;

            view.cancelButton.onClick.RemoveListener(OnCancel);
            view.continueButton.onClick.RemoveListener(OnContinueButtonClicked);
            view.completeButton.onClick.RemoveListener(OnCompleteButtonClicked);

            // The profile button handlers are anonymous lambdas, so they can only be detached by
            // removing every listener.
            view.homeProfileButton.onClick.RemoveAllListeners();
            view.awayProfileButton.onClick.RemoveAllListeners();

            RemoveToggleListener();
        }

        // --------- Update methods

        public override void UpdateLocalization()
        {
            view.continueButtonLabel.text = localization.GetText("button_next");
            view.completeButtonLabel.text = localization.GetText("button_finish");
            view.cancelButtonLabel.text = localization.GetText("button_cancel");
            view.markButtonLabel.text = localization.GetText("match_preparation_mark_opponent");
            view.tackleButtonLabel.text = localization.GetText("match_preparation_tackling_style");
            view.tempoButtonLabel.text = localization.GetText("match_preparation_team_tempo");

            view.markOpponentHint.text = localization.GetText("match_preparation_mark_opponent_hint");
            view.teamTempoHint.text = localization.GetText("match_preparation_team_tempo_hint");
            view.tacklingStyleHint.text = localization.GetText("match_preparation_tackling_style_hint");

            view.tempoToggleLabelLow.text = localization.GetText("match_preparation_toggle_low");
            view.tempoToggleLabelMed.text = localization.GetText("match_preparation_toggle_medium");
            view.tempoToggleLabelHigh.text = localization.GetText("match_preparation_toggle_high");

            view.tacklingToggleLabelLow.text = localization.GetText("match_preparation_toggle_low");
            view.tacklingToggleLabelMed.text = localization.GetText("match_preparation_toggle_medium");
            view.tacklingToggleLabelHigh.text = localization.GetText("match_preparation_toggle_high");
        }

        /// <summary>
        /// Although it takes the schedule as a parameter, the helpers it calls
        /// (GetOpponentEmblemId, RefreshStepElements) read the _schedule field, so the two must be
        /// the same object.
        /// </summary>
        public void UpdateWithMatchSchedule(MatchSchedule matchData)
        {
            // A prepared schedule gets its saved tempo and tackle shown again. Marks are restored
            // separately, by UpdateOpponentFormation, from the schedule's markedPlayers.
            if (matchData.IsPrepared)
            {
                SetTackleIntensity(matchData.TacklingStyle);
                SetTempoIntensity(matchData.TempoIntensity);
            }
            else
            {
                CleanSetup();
            }

            view.homeLogo.sprite = EmblemDataModel.GetEmblem(matchData.HomeTeam.CustomizationData.EmblemId);
            view.awayLogo.sprite = EmblemDataModel.GetEmblem(matchData.AwayTeam.CustomizationData.EmblemId);

            view.homeName.text = matchData.HomeTeam.name;
            view.awayName.text = matchData.AwayTeam.name;

            // Only the marking step shows the opponent's emblem; the tempo and tackle steps show
            // the user's own emblem, because those choices apply to the user's team.
            view.markTeamIcon.sprite = EmblemDataModel.GetEmblem(GetOpponentEmblemId());
            view.tackleTeamIcon.sprite = EmblemDataModel.GetUserEmblem();
            view.tempoTeamIcon.sprite = EmblemDataModel.GetUserEmblem();

            view.leagueLabel.text = localization.GetText(matchData.CompetitionType.LocalizationKey());
            // Only the kickoff time is shown, converted to local time in the short time format;
            // the date part is dropped.
            view.matchDateLabel.text = matchData.matchDate.ToLocalTime().ToShortTimeString();

            RefreshStepElements();
        }

        /// <summary>
        /// Used for an unprepared schedule. It also moves the step back to MarkOpponents and
        /// switches every toggle off, so nothing is left over from a previous appearance.
        /// </summary>
        private void CleanSetup()
        {
            SetTackleIntensity(MatchTacklingStyle.NotSet);
            SetTempoIntensity(MatchTempoIntensity.NotSet);
            // Opponent pieces are only placed after this call during OnViewWillAppear, so here it
            // mostly refreshes the counter label and the step buttons with zero marks.
            UpdateMarkedPlayers();
            AtStep = MatchSetupStep.MarkOpponents;
            DisableAllToggles();
        }

        private void DisableAllToggles()
        {
            view.TackleToggleGroup.SetAllTogglesOff();
            view.TempoToggleGroup.SetAllTogglesOff();
        }

        private void ScrollToFirstIndex()
        {
            view.scrollBar.SetupLayout();
            view.scrollBar.AnimateToIndex(0);
            view.topButtonBar.MoveHighlightToIndex(0);
        }

        /// <summary>
        /// Both the restore path and the toggle handlers use this method. Setting a toggle on
        /// invokes its onValueChanged if the value changes; when the user has clicked, that toggle
        /// is already on, so the handler does not run again.
        /// </summary>
        private void SetTackleIntensity(MatchTacklingStyle tacklingStyle)
        {
            this.tacklingStyle = tacklingStyle;

            // NotSet only hides the indicator; it does not switch the toggles off, which is why
            // CleanSetup calls DisableAllToggles.
            MatchTacklingStyle test = tacklingStyle;
            switch (test)
            {
                case MatchTacklingStyle.NotSet:
                {
                    HideTackleIndicator();
                    break;
                }
                case MatchTacklingStyle.Soft:
                {
                    view.tackleEasy.isOn = true;
                    UpdateTackleIndicator("icon_tackling_soft");
                    break;
                }
                case MatchTacklingStyle.Normal:
                {
                    view.tackleMedium.isOn = true;
                    UpdateTackleIndicator("icon_tackling_normal");
                    break;
                }
                case MatchTacklingStyle.High:
                {
                    view.tackleAggressive.isOn = true;
                    UpdateTackleIndicator("icon_tackling_high");
                    break;
                }
            }

            // Passes the new style to every tackle element on the user's players so each one
            // renders it.
            UpdateTacklingStyleElements();
            RefreshStepElements();
        }

        /// <summary>
        /// Mirrors SetTackleIntensity. A tempo change recalculates the condition bars, because
        /// predicted condition depends on tempo.
        /// </summary>
        private void SetTempoIntensity(MatchTempoIntensity tempoIntensity)
        {
            this.tempoIntensity = tempoIntensity;

            MatchTempoIntensity test = tempoIntensity;
            switch (test)
            {
                case MatchTempoIntensity.NotSet:
                {
                    HideTempoIndicator();
                    break;
                }
                case MatchTempoIntensity.Low:
                {
                    view.tempoLow.isOn = true;
                    UpdateTempoIndicator("icon_tempo_low");
                    break;
                }
                case MatchTempoIntensity.Medium:
                {
                    view.tempoMedium.isOn = true;
                    UpdateTempoIndicator("icon_tempo_medium");
                    break;
                }
                case MatchTempoIntensity.High:
                {
                    view.tempoHigh.isOn = true;
                    UpdateTempoIndicator("icon_tempo_high");
                    break;
                }
            }

            UpdateConditionBars();
            RefreshStepElements();
        }

        /// <summary>
        /// Compares the user id with the home team id. For example, if the user is the home team,
        /// the away team's emblem is returned; otherwise the home team's emblem is returned.
        /// </summary>
        private int GetOpponentEmblemId()
        {
            string userId = userController.userID;
            bool isUserHomeTeam = _schedule.HomeTeam.ID.Equals(userId);

            return !isUserHomeTeam
                ? _schedule.HomeTeam.CustomizationData.EmblemId
                : _schedule.AwayTeam.CustomizationData.EmblemId;
        }

        /// <summary>
        /// The opponent is whichever side does not carry the user's id.
        /// </summary>
        private Team GetOpponentTeam(MatchVO match)
        {
            return match.homeTeam.ID == userController.userID ? match.awayTeam : match.homeTeam;
        }

        /// <summary>
        /// True only when the user is the away side.
        /// </summary>
        private bool IsOpponentTeamHome(MatchVO match)
        {
            return match.awayTeam.ID == userController.userID;
        }

        /// <summary>
        /// Builds one pooled piece for every opponent player, puts it at that player's grid
        /// position on the marking field, and restores its saved mark from the schedule's
        /// markedPlayers.
        /// </summary>
        private void UpdateOpponentFormation(Team opponentTeam, bool isOpponentTeamHome)
        {
            foreach (PlayerVO playerInfo in opponentTeam.players)
            {
                GridPoint squadTeamPoint = playerInfo.gridPoint;

                GameObject markablePlayerGo = assetPool.GetFromPool("Matches/SelectableOpponent");
                MarkablePlayer markablePlayerComponent = markablePlayerGo.GetComponent<MarkablePlayer>();

                // Picks between the opponent's home and away jersey ids based on
                // isOpponentTeamHome.
                int itemId = isOpponentTeamHome ? opponentTeam.CustomizationData.AwayJerseyId : opponentTeam.CustomizationData.HomeJerseyId;
                markablePlayerComponent.Init(FormationPlayerViewBuilder, view.markField, playerInfo, itemId);

                // Calculate field world position for player view
                Vector3 localPlayerFieldPos;
                FormationPlayerViewBuilder.GetPlayerFieldPosition(squadTeamPoint, opponentMode: false, parentField: view.markField, playerFieldPos: out localPlayerFieldPos);

                // The schedule stores marks as player ids, so a piece comes back marked only if
                // its player's id was saved.
                markablePlayerComponent.SetMarked(_schedule.markedPlayers.Contains(playerInfo.ID));

                // The role comes from the grid point, not from the player data; a grid point
                // missing from the lookup counts as NONE and is treated as an outfield player.
                PlayerTypes positionType = PlayerTypes.NONE;
                if (Constants.GridPointToPlayerType.ContainsKey(squadTeamPoint))
                {
                    positionType = Constants.GridPointToPlayerType[squadTeamPoint];
                }

                // Goalkeepers get no click handler and no marking element, so they can never be
                // marked.
                if (!positionType.Equals(PlayerTypes.GK))
                {
                    markablePlayerComponent.AddClickListener(HandleOnPlayerClick);
                }

                markablePlayerComponent.PlayerView.ShowElement<MarkingElement>(!positionType.Equals(PlayerTypes.GK));

                _markableOpponents.Add(markablePlayerComponent);
                // Add throws if a piece is already a key. RemoveSelectableOpponents clears this
                // mapping on disappear so that pieces returned to the pool can be used again.
                markableOpponentsToPlayersMapping.Add(markablePlayerComponent, playerInfo);
                AddMarkablePlayerAtPosition(markablePlayerGo, localPlayerFieldPos);
            }

            // Brings the counter, the position badges and the interactable state in line with the
            // restored marks.
            UpdateMarkedPlayers();
        }

        private void SetupPlayerFormation()
        {
            // Each formation entry is a player id paired with a grid point. Each player gets two
            // separate views, one on the tempo field and one on the tackle field.
            foreach (KeyValuePair<string, GridPoint> pair in UserTeam.Formation)
            {
                TeamPlayerData player = UserTeam.PlayerByID(pair.Key);
                GridPoint gridPoint = new GridPoint(pair.Value);

                SetupPlayerTempoView(player, gridPoint);
                SetupPlayerTacklingStyleView(player, gridPoint);
            }

            // Applies the current choices to the views built above. Without this, a restored tempo
            // or style would not show on them until the next change.
            UpdateTacklingStyleElements();
            UpdateConditionBars();
        }

        private void SetupPlayerTempoView(TeamPlayerData player, GridPoint gridPoint)
        {
            ICompactPlayerView playerView;

            Vector3 playerFieldPos;
            // The builder calls chain: build the view, work out its position on the field, then
            // attach it there.
            FormationPlayerViewBuilder.BuildForTempoSetup(player, out playerView)
                                      .GetPlayerFieldPosition(gridPoint,
                                                              opponentMode: true,
                                                              parentField: view.tempoField,
                                                              playerFieldPos: out playerFieldPos)
                                      .ResizeAndAttachPlayerToField(playerView, view.tempoField, playerFieldPos);

            // Keeps the view's condition element, together with its player, so the bars can be
            // recalculated on each tempo change.
            ConditionElement conditionElement = playerView.GetElement<ConditionElement>();
            conditionElements.Add(conditionElement);
            conditionElementsToPlayersMapping.Add(conditionElement, player);
        }

        private void SetupPlayerTacklingStyleView(TeamPlayerData player, GridPoint gridPoint)
        {
            ICompactPlayerView playerView;

            Vector3 playerFieldPos;
            // The view is built with the schedule's saved style. UpdateTacklingStyleElements then
            // replaces it with the working choice.
            FormationPlayerViewBuilder.BuildForTacklingStyleSetup(player, _schedule.TacklingStyle, out playerView)
                                      .GetPlayerFieldPosition(gridPoint,
                                                              opponentMode: true,
                                                              parentField: view.tackleField,
                                                              playerFieldPos: out playerFieldPos)
                                      .ResizeAndAttachPlayerToField(playerView, view.tackleField, playerFieldPos);

            TacklingStyleElement tackleElement = playerView.GetElement<TacklingStyleElement>();
            _tacklingStyleElements.Add(tackleElement);
        }

        /// <summary>
        /// Sets the parent with worldPositionStays false so the local position already set stays
        /// relative to the marking field, and resets the scale after moving it.
        /// </summary>
        private void AddMarkablePlayerAtPosition(GameObject playerGo, Vector2 position)
        {
            var markablePlayerRectTransform = playerGo.GetComponent<RectTransform>();
            markablePlayerRectTransform.localPosition = position;
            markablePlayerRectTransform.SetParent(view.markField, false);
            markablePlayerRectTransform.localScale = Vector3.one;
        }

        private void UpdateConditionBars()
        {
            foreach (ConditionElement conditionElement in conditionElements)
            {
                // The lookup cannot miss, because every element was added to both collections
                // together in SetupPlayerTempoView.
                TeamPlayerData player = conditionElementsToPlayersMapping[conditionElement];

                // Both values are worked out from the working tempoIntensity, so a NotSet tempo is
                // passed through as it is.
                float conditionUse = conditionUtil.CalculateConditionUse(player, _schedule.CompetitionType, tempoIntensity);
                float prediction = conditionUtil.PredictConditionForMatch(player, _schedule, tempoIntensity);
                
                conditionElement.Refresh(prediction, conditionUse);
            }
        }

        private void UpdateTacklingStyleElements()
        {
            foreach (TacklingStyleElement tackleElement in _tacklingStyleElements)
            {
                tackleElement.Setup(tacklingStyle);
                tackleElement.Render();
            }
        }

        /// <summary>
        /// Recalculates every piece's interactable state from the current mark count, fills in up
        /// to two position badges, and refreshes the step buttons.
        /// </summary>
        private void UpdateMarkedPlayers()
        {
            var markedCount = AmountMarkedPlayers();

            // The label text is formatted with the current count and the required number of marks.
            view.markedLabel.text = localization.GetText("match_preparation_mark_opponent_selected", new object[] { markedCount, Constants.MATCH_PREPARE_MARKS });

            // Unmarked pieces are locked once two players are marked, and goalkeepers (judged by
            // the player's type) are always locked. Marked pieces stay clickable so they can be
            // unmarked.
            bool canMarkMorePlayers = markedCount < 2;
            bool lastPosition = false;

            // Deactivate both contains
            view.FirstMarkedPlayerPositionContainer.SetActive(false);
            // Both badge containers are hidden first and then shown again only for the marked
            // pieces found, so removing a mark also removes its badge.
            view.SecondMarkedPlayerPositionContainer.SetActive(false);

            foreach (MarkablePlayer markableOpponent in _markableOpponents)
            {
                PlayerTypes playerType = markableOpponentsToPlayersMapping[markableOpponent].type;

                if (!markableOpponent.IsMarked)
                {
                    markableOpponent.SetInteractable(canMarkMorePlayers && playerType != PlayerTypes.GK);
                }
                else
                {
                    markableOpponent.SetInteractable(true);

                    // Get position element
                    PlayerPosition marketPosition = lastPosition ? view.FirstMarkedPlayerPosition : view.SecondMarkedPlayerPosition;
                    marketPosition.Setup(playerType, true);

                    // Get container to activate
                    GameObject posContainer = lastPosition ? view.FirstMarkedPlayerPositionContainer : view.SecondMarkedPlayerPositionContainer;
                    posContainer.SetActive(true);

                    // last/firstMark is now occupied
                    lastPosition = true;
                }
            }

            // Update sate of continue buttons
            RefreshStepElements();
        }

        /// <summary>
        /// Counts marks on the pieces themselves; the schedule's markedPlayers is only updated in
        /// SaveAndDismiss.
        /// </summary>
        private int AmountMarkedPlayers()
        {
            return _markableOpponents.Count(x => x.IsMarked);
        }

        /// <summary>
        /// Collects the ids of the marked pieces in list order, for SaveAndDismiss to store.
        /// </summary>
        private List<string> MarkedPlayerIDs()
        {
            List<MarkablePlayer> markedOpponents = _markableOpponents.Where(x => x.IsMarked).ToList();

            var markedIds = new List<string>();

            foreach (var opp in markedOpponents)
            {
                markedIds.Add(opp.PlayerId);
            }
            return markedIds;
        }

        // --------- Button Listener

        private void HandleOnPlayerClick(MarkablePlayer mark)
        {
            // Toggles the mark and then re-runs the full update, so the locks and badges follow
            // the new count at once.
            mark.SetMarked(!mark.IsMarked);
            UpdateMarkedPlayers();
        }

        private void AddToggleListener()
        {
            // Each handler acts only when its toggle turns on; the off event that a toggle group
            // sends to the others is ignored, so each selection is handled once.
            view.tempoLow.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                    SetTempoIntensity(MatchTempoIntensity.Low);
            });
            view.tempoMedium.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                    SetTempoIntensity(MatchTempoIntensity.Medium);
            });
            view.tempoHigh.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                    SetTempoIntensity(MatchTempoIntensity.High);
            });

            view.tackleEasy.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                    SetTackleIntensity(MatchTacklingStyle.Soft);
            });
            view.tackleMedium.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                    SetTackleIntensity(MatchTacklingStyle.Normal);
            });
            view.tackleAggressive.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                    SetTackleIntensity(MatchTacklingStyle.High);
            });
        }

        private void RemoveSelectableOpponents()
        {
            // Detaches the click handler before returning each piece to the pool, so a reused
            // piece does not keep calling this mediator.
            foreach (var opponent in _markableOpponents)
            {
                opponent.RemoveClickListener(HandleOnPlayerClick);
                assetPool.ReturnToPool(opponent.gameObject);
            }

            _markableOpponents.Clear();
            markableOpponentsToPlayersMapping.Clear();
        }

        private void RemoveToggleListener()
        {
            // The toggle handlers are lambdas, so removing all listeners is the only way to detach
            // them.
            view.tempoLow.onValueChanged.RemoveAllListeners();
            view.tempoMedium.onValueChanged.RemoveAllListeners();
            view.tempoHigh.onValueChanged.RemoveAllListeners();

            view.tackleEasy.onValueChanged.RemoveAllListeners();
            view.tackleMedium.onValueChanged.RemoveAllListeners();
            view.tackleAggressive.onValueChanged.RemoveAllListeners();
        }

        private void HideTackleIndicator()
        {
            view.tackleIndicator.gameObject.SetActive(false);
        }

        private void UpdateTackleIndicator(string path)
        {
            // Looks up the indicator icon by sprite name in the assets cache, then shows it.
            view.tackleIndicator.sprite = cache.GetSpriteByName(path);
            view.tackleIndicator.gameObject.SetActive(true);
        }

        private void HideTempoIndicator()
        {
            view.tempoIndicator.gameObject.SetActive(false);
        }

        private void UpdateTempoIndicator(string path)
        {
            view.tempoIndicator.sprite = cache.GetSpriteByName(path);
            view.tempoIndicator.gameObject.SetActive(true);
        }

        // --------- All exit methods

        // Cancel
        private void OnCancel()
        {
            // Closes the view with no save, so all choices made in this session are discarded.
            ViewManager.CloseView(this, null, CloseType.Cancel);
        }

        // Dissmiss, if user continues
        private void OnCompleteButtonClicked()
        {
            // The current step is reported before saving, the same as when continuing to the next
            // step.
            DispatchMatchSetupStepFinished();
            SaveAndDismiss();

        }

        // Continue to next step
        private void OnContinueButtonClicked()
        {
            DispatchMatchSetupStepFinished();
            GoNextStep();
        }

        private void DispatchMatchSetupStepFinished()
        {
            // Sends the step being left along with both working choices.
            FinishedMatchSetupStepSignal.Dispatch(AtStep, tacklingStyle, tempoIntensity);
        }

        // Next step
        private void GoNextStep()
        {
            // Moves one step forward. Index 2 is the last step, so from there the method returns
            // without changing anything.
            int nextStep = (int)AtStep + 1;

            if (nextStep > 2)
                return;

            SetStep(nextStep);
            // Keeps the top bar and the scroll page in line with the step just set.
            view.topButtonBar.MoveHighlightToIndex((int)AtStep);
            view.scrollBar.AnimateToIndex((int)AtStep);
        }

        // Dismiss
        private void SaveAndDismiss()
        {
            // Writes the working choices into the shared schedule object before dispatching, since
            // the save signal carries only the match id. The view closes with Ok even when there
            // is no schedule.
            if (_schedule != null)
            {
                _schedule.TacklingStyle = tacklingStyle;
                _schedule.TempoIntensity = tempoIntensity;
                _schedule.markedPlayers = MarkedPlayerIDs();
                saveMatchSetup.Dispatch(_schedule.MatchID);
            }

            ViewManager.CloseView(this, null, CloseType.Ok);
        }

        // --------- Step methods

        private void HandleOnSwipeComplete(int index)
        {
            view.topButtonBar.MoveHighlightToIndex(index);
            SetStep(index);
        }

        /// <summary>
        /// A top-bar tap scrolls to the tapped page and sets the step.
        /// </summary>
        private void HandleOnButtonClick(int index)
        {
            view.scrollBar.AnimateToIndex(index);
            SetStep(index);
        }

        private void SetStep(int step)
        {
            AtStep = (MatchSetupStep)step;
            RefreshStepElements();
        }

        /// <summary>
        /// Works out every step control from the current choices. Example: with two players marked,
        /// no tempo, no style, an unprepared schedule and the first step: showDismiss is false, so
        /// Continue is shown and enabled because step 0 is done. The tempo tab opens, the tackle
        /// tab stays locked, and scrolling is capped at page 1.
        /// </summary>
        private void RefreshStepElements()
        {
            bool isLast = IsAtLastStep();
            bool isPrepared = _schedule.IsPrepared;
            // Finish replaces Continue on the last step, when the style is chosen, or when the
            // schedule was saved before. It can only be pressed once all three steps are complete.
            bool showDismiss = isPrepared || isLast || PreparedLastStep() || PreparedAllSteps();

            view.completeButton.gameObject.SetActive(showDismiss);
            view.continueButton.gameObject.SetActive(!showDismiss);

            view.completeButton.interactable = PreparedAllSteps();

            //-- Next Step
            int nextStepNo = Mathf.Min(2, ((int)AtStep) + 1);
            MatchSetupStep nextStep = (MatchSetupStep)nextStepNo;
            view.continueButton.interactable = IsStepCompleted(AtStep) || IsStepCompleted(nextStep);

            //-- Top button
            bool isTackleCompleted = showDismiss || IsStepCompleted(MatchSetupStep.TempoIntensity) || IsStepCompleted(MatchSetupStep.TackleStyle);
            bool isTempoCompleted = showDismiss || IsStepCompleted(MatchSetupStep.MarkOpponents) || IsStepCompleted(MatchSetupStep.TempoIntensity);

            view.topButtonBar.tempoButton.interactable = isTempoCompleted;
            view.topButtonBar.tacklingButton.interactable = isTackleCompleted;

            // Limits how far the user can swipe to the furthest open tab.
            view.scrollBar.SetMaximumHorizontalIndex(isTackleCompleted ? 2 : isTempoCompleted ? 1 : 0);
        }

        private bool PreparedAllSteps()
        {
            bool ret = IsStepCompleted(MatchSetupStep.MarkOpponents) &&
                       IsStepCompleted(MatchSetupStep.TempoIntensity) &&
                       IsStepCompleted(MatchSetupStep.TackleStyle);

            return ret;
        }

        /// <summary>
        /// Whether the tackling style is chosen, no matter which step is shown.
        /// </summary>
        private bool PreparedLastStep()
        {
            return IsStepCompleted(MatchSetupStep.TackleStyle);
        }

        private bool IsAtLastStep()
        {
            return AtStep == MatchSetupStep.TackleStyle;
        }

        /// <summary>
        /// Marking counts as done when the number of marked pieces reaches
        /// Constants.MATCH_PREPARE_MARKS. Tempo and tackle count as done when they are anything
        /// other than NotSet.
        /// </summary>
        private bool IsStepCompleted(MatchSetupStep step)
        {
            switch (step)
            {
                case MatchSetupStep.MarkOpponents:
                    return AmountMarkedPlayers() >= Constants.MATCH_PREPARE_MARKS;
                case MatchSetupStep.TempoIntensity:
                    return tempoIntensity != MatchTempoIntensity.NotSet;
                case MatchSetupStep.TackleStyle:
                    return tacklingStyle != MatchTacklingStyle.NotSet;
            }

            return false;
        }

        // ---------- Load Userprofile
        void HandleProfileButtonClicked(string teamId)
        {
            // The user's own profile is never opened from here.
            if (teamId == userController.userID)
            {
                return; // Do nothing if its user's team
            }

            // A practice match loads its profile by match id. Any other match asks for the
            // profiles of the user and the clicked team together.
            if (_schedule.CompetitionType.IsPractice())
            {
                LoadPracticeUserProfileSignal.Dispatch(_schedule.MatchID, OnLoadProfile, OnError);
            }
            else
            {
                string[] userIDs = new string[] { UserController.userID, teamId };
                LoadProfileSignal.Dispatch(userIDs, OnLoadProfile, OnError);
            }
        }

        /// <summary>
        /// Opens the profile view with the loaded data and records where it was opened from.
        /// </summary>
        void OnLoadProfile(UserProfilesVO profile)
        {
            ViewManager.OpenView(ViewType.user_profile, profile);
            trackingService.TrackEvent("open_user_profile", new object[] { "match_setup" });
        }

        void OnError(Exception error)
        {
            // Only the exception's message is passed to the failure modal.
            ViewManager.OpenView(ViewType.modal_failure, error.Message);
        }

    }
}
