/*
 * Drives the post-match popup by replaying a finished match and summarising it. Each time the
 * popup appears, it reads the PostMatchVO payload and looks up the match schedule. It then feeds
 * the simulation, score, timeline and replay-control sub-mediators, and fills the view with
 * emblems, star ratings, formations, stats, player cells and a quote. The sub-mediators are
 * fetched once in OnRegister and kept in a list so that appear and disappear calls can be passed
 * on to them. Listeners are attached on appear and detached on disappear. On disappear it releases
 * pooled views, sends a tracking event and resets the scroll position and playback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Game;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.UI.Simulation;
using Alsanor.RoadToGlory.UI.Simulation.Score;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.UI.Matches.PostMatch
{
	public class PostMatchMediator : Mediator<PostMatchView>
	{
		[Inject]
		public IMatchScheduleFacade ScheduleFacade {
			get;
			set;
		}

		[Inject]
		public IAssetPool AssetPool {
			get;
			set;
		}

		[Inject]
		public IFormationPlayerViewBuilder FormationPlayerViewBuilder {
			get;
			set;
		}

		[Inject]
		public IUserController UserController {
			get;
			set;
		}

		[Inject]
		public IStarRatingRenderer StarRatingRenderer {
			get;
			set;
		}

		[Inject]
		public ITrackingService TrackingService {
			get;
			set;
		}

		[Inject]
		public IAssetsCache AssetsCache {
			get;
			set;
		}

		[Inject]
		public IUserTeam UserTeam {
			get;
			set;
		}

		[Inject]
		public IMediatorFactory MediatorFactory {
			get;
			set;
		}

		[Inject]
		public ILevelUtil LevelUtil {
			get;
			set;
		}

		[Inject]
		public IDrillModel DrillModel {
			get;
			set;
		}

		[Inject]
		public IEmblemDataModel EmblemDataModel {
			get;
			set;
		}

		[Inject]
		public IMatchScheduleFacade MatchScheduleFacade {
			get;
			set;
		}

		[Inject]
		public LoadUserProfileSignal LoadProfileSignal {
			get;
			set;
		}

		[Inject]
		public LoadPracticeUserProfileSignal LoadPracticeUserProfileSignal {
			get;
			set;
		}

		[Inject]
		public PostMatchViewedSignal PostMatchViewedSignal {
			get;
			set;
		}

		[Inject]
		public ClosedPostMatchSignal ClosedPostMatchSignal {
			get;
			set;
		}

		[Inject]
		public IMatchListTableCellRenderer MatchListTableCellRenderer
		{
			get;
			set;
		}

		public override MediatorType MediatorType => MediatorType.Popup;

		private PostMatchVO _postMatchData;
		private MatchSchedule _schedule;
		/// <summary>
		/// Becomes true when the tab at index 1 is shown. It is reset on every appear and reported
		/// in the tracking arguments on disappear.
		/// </summary>
		private bool _statsSeen;
		private SimulationMediator _simulationMediator;
		/// <summary>
		/// Roots of the pooled stat cells made in UpdatePlayerStatsViews. They are returned to the
		/// pool and the list is cleared on disappear, so repeated openings don't pile up cells.
		/// </summary>
		private readonly List<GameObject> _playerStats = new List<GameObject>();
		private MatchReplayControlsMediator _matchReplayControlsMediator;
		private ScoreMediator _currentScoreMediator;
		private MatchTimelineMediator _matchTimelineMediator;

		/// <summary>
		/// The four sub-mediators, in a fixed order, used to pass lifecycle calls on to them.
		/// </summary>
		private List<IMediator> _subMediators;

		/// <summary>
		/// The user is taken to be the home side only when the home team ID equals the user ID, and
		/// the away side otherwise. For example, with a 2–1 home win and the user away, PlayerScore
		/// is 1 and OpponentScore is 2.
		/// </summary>
		private int PlayerScore => !IsOwnTeam(_postMatchData.match.homeTeam.ID) ? _postMatchData.match.awayGoals : _postMatchData.match.homeGoals;
		private int OpponentScore => !IsOwnTeam(_postMatchData.match.homeTeam.ID) ? _postMatchData.match.homeGoals : _postMatchData.match.awayGoals;

		public override void OnRegister()
		{
			base.OnRegister();

			_subMediators = new List<IMediator>();
			// These casts throw InvalidCastException if the factory returns any other mediator
			// type for the view.
			_simulationMediator = (SimulationMediator)MediatorFactory.GetMediator(view.SimulationView);
			_matchReplayControlsMediator = (MatchReplayControlsMediator)MediatorFactory.GetMediator(view.MatchReplayControlsView);
			_currentScoreMediator = (ScoreMediator)MediatorFactory.GetMediator(view.CurrentScoreView);
			_matchTimelineMediator = (MatchTimelineMediator)MediatorFactory.GetMediator(view.MatchTimelineView);

			AddSubMediators();
		}

		private void AddSubMediators()
		{
			_subMediators.Add(_simulationMediator);
			_subMediators.Add(_matchReplayControlsMediator);
			_subMediators.Add(_currentScoreMediator);
			_subMediators.Add(_matchTimelineMediator);
		}

		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();
			// Only sub-mediators whose viewDidLoad is true get OnViewWillAppear, while
			// OnViewWillDisappear goes to all of them.
			_subMediators.FindAll(x => x.viewDidLoad).ForEach(mediator => mediator.OnViewWillAppear());

			// The payload must be read before any step below that uses _postMatchData or
			// _schedule. The profile-button lambdas also read _postMatchData when they are
			// clicked.
			RecievePayload();
			AddListeners();

			_statsSeen = false;
			UpdateSeenScreens(0);

			// The score starts at 0–0 because it is rebuilt only from the game events the replay
			// emits.
			_currentScoreMediator.SetScore(0, 0);

			// RecievePayload has already given the simulation its results through SetPayload;
			// Initialize and SetTeams follow.
			_simulationMediator.Initialize(_postMatchData.match.matchId, _postMatchData.SimulationResults);
			_simulationMediator.SetTeams(_postMatchData.match.homeTeam, _postMatchData.match.awayTeam);

			_matchTimelineMediator.RenderPostMatchHistory(_postMatchData);

			UpdateViewWithMatchData();

			// Dispatched with the match ID once the view has been filled.
			PostMatchViewedSignal.Dispatch(_postMatchData.match.matchId);
		}

		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();
			RemoveListeners();

			// Releases the formation player views built by UpdatePlayerRatingsForPlayers.
			FormationPlayerViewBuilder.ReleaseAll();

			_currentScoreMediator.SetScore(0, 0);
			_subMediators.ForEach(mediator => mediator.OnViewWillDisappear());
			ReturnPlayerStatsCellsToPool();

			// Track reads _statsSeen, the scores and _schedule, so it has to run while this
			// appearance's data is still loaded.
			Track();

			view.ResetScroll();
			// Playback is switched off so that the replay is not left running after the popup
			// closes.
			_matchReplayControlsMediator.UpdatePlay(false);
		}

		private void AddListeners()
		{
			view.closeButton.onClick.AddListener(OnCloseClick);
			view.ButtonBar.OnButtonClick += HandleTabButtonClicked;
			// Clicks on the button bar and the start of a scroll-snap animation both go to the
			// same handler, with the target tab index.
			view.ScrollSnap.OnAnimationStart += HandleTabButtonClicked;
			view.homeProfileButton.onClick.AddListener(
				() => { HandleProfileButtonClicked(_postMatchData.match.homeTeam.ID); }
			);
			view.awayProfileButton.onClick.AddListener(
				() => { HandleProfileButtonClicked(_postMatchData.match.awayTeam.ID); }
			);
			_simulationMediator.OnGameEventProcessed += HandleGameEventProcessed;
			// The speed control is wired straight to the simulation's ChangeSpeed. Removing it
			// with the same method group matches by delegate equality.
			_matchReplayControlsMediator.OnChangeSpeedClicked += _simulationMediator.ChangeSpeed;
			_matchReplayControlsMediator.OnRestartClicked += HandleRestartClicked;
		}

		private void RemoveListeners()
		{
			view.closeButton.onClick.RemoveListener(OnCloseClick);
			view.ButtonBar.OnButtonClick -= HandleTabButtonClicked;
			view.ScrollSnap.OnAnimationStart -= HandleTabButtonClicked;
			// RemoveAllListeners is needed because the lambdas added in AddListeners have no kept
			// reference to remove. This also clears any other listeners on these two buttons.
			view.homeProfileButton.onClick.RemoveAllListeners();
			view.awayProfileButton.onClick.RemoveAllListeners();
			_simulationMediator.OnGameEventProcessed -= HandleGameEventProcessed;
			_matchReplayControlsMediator.OnChangeSpeedClicked -= _simulationMediator.ChangeSpeed;
			_matchReplayControlsMediator.OnRestartClicked -= HandleRestartClicked;
		}

		private void HandleRestartClicked()
		{
			// The clock and score are reset before restarting, since they are rebuilt only from
			// replayed events.
			view.SetTime(0);
			_currentScoreMediator.SetScore(0, 0);
			_simulationMediator.RestartSimulation();
		}

		private void UpdateViewWithMatchData()
		{
			view.SetTime(0);

			view.HomeTeamIcon.sprite = EmblemDataModel.GetEmblem(_postMatchData.match.homeTeam.CustomizationData.EmblemId);
			view.AwayTeamIcon.sprite = EmblemDataModel.GetEmblem(_postMatchData.match.awayTeam.CustomizationData.EmblemId);
			MatchListTableCellRenderer.Render(_schedule, view.MatchListTableCell, true);

			StarRatingRenderer.Render(view.homeRating, _postMatchData.match.homeTeam.players, true);
			StarRatingRenderer.Render(view.awayRating, _postMatchData.match.awayTeam.players, true);

			UpdatePlayerRatings();
			UpdateStats();
			UpdatePlayerStatsViews();
			UpdateQuote();
		}

		private void HandleGameEventProcessed(GameEvent gameEvent)
		{
			// Each replayed event updates the score first and then the clock.
			_currentScoreMediator.ProcessGameEvent(gameEvent);
			UpdateTime(gameEvent);
		}

		private void UpdateTime(GameEvent gameEvent)
		{
			view.SetTime(gameEvent.Minute);
			// Progress is measured against 90 minutes; for example, minute 45 shows half of the
			// bar filled.
			view.TimeProgressBar.ChangeProgress(gameEvent.Minute, 90, true);
		}

		private void Track()
		{
			TrackingService.TrackEvent("post_match_open", GetTrackingArgs());
		}

		/// <summary>
		/// The arguments are the result from the user's side, the competition type name, and
		/// "stats_open" or an empty string depending on whether the stats tab was seen.
		/// </summary>
		private object[] GetTrackingArgs()
		{
			return new object[]
			{
				MatchResultUtil.ResultForScore(PlayerScore, OpponentScore),
				_schedule.CompetitionType.ToString(),
				_statsSeen ? "stats_open" : string.Empty
			};
		}

		private void HandleProfileButtonClicked(string teamId)
		{
			// Clicking the user's own team does nothing.
			if (IsOwnTeam(teamId))
			{
				return;
			}
			if (_schedule.CompetitionType.IsPractice())
			{
				// Practice matches load a profile by match ID. Other matches request the user's
				// profile and the opponent's profile together.
				LoadPracticeUserProfileSignal.Dispatch(_schedule.MatchID, OnLoadProfile, OnError);
			}
			else
			{
				var profileIds = new string[] {UserController.userID, teamId};

				LoadProfileSignal.Dispatch(profileIds, OnLoadProfile, OnError);
			}
		}

		private void OnLoadProfile(UserProfilesVO profile)
		{
			ViewManager.OpenView(ViewType.user_profile, profile);
			TrackingService.TrackEvent("open_user_profile", "post_match_view");
		}

		private void OnError(Exception error)
		{
			ViewManager.OpenView(ViewType.modal_failure, error.Message);
		}

		private void HandleTabButtonClicked(int index)
		{
			UpdateSeenScreens(index);
			// Switching to any tab other than index 3 pauses the replay. Switching to index 3
			// leaves playback as it is.
			if (index != 3)
			{
				_matchReplayControlsMediator.UpdatePlay(false);
			}
		}

		private void UpdateSeenScreens(int index)
		{
			// Only index 1 has an effect, and _statsSeen stays true until the next appear.
			switch (index)
			{
				case 0:
					break;
				case 1:
					_statsSeen = true;
					break;
				case 2:
					break;
				case 3:
					break;
			}
		}

		private void UpdatePlayerRatings()
		{
			// Home players are placed facing up in the home jersey, and away players facing down
			// in the away jersey.
			UpdatePlayerRatingsForPlayers(_postMatchData.match.homeTeam, view.homePlayerContainer, true);
			UpdatePlayerRatingsForPlayers(_postMatchData.match.awayTeam, view.awayPlayerContainer, false);
		}

		private void UpdatePlayerRatingsForPlayers(Team team, RectTransform container, bool facingUp)
		{
			for (int i = 0; i < team.players.Count; i++)
			{
				var playerVO = team.players[i];

				ICompactPlayerView playerView;

				Vector3 playerPosition;

				// The jersey follows the facingUp flag, not which team is passed in.
				int shirtId = !facingUp ? team.CustomizationData.AwayJerseyId : team.CustomizationData.HomeJerseyId;

				// Builds a compact view for the player's level, works out its field position from
				// the grid point, then attaches the view to the container.
				FormationPlayerViewBuilder
					.BuildSimple(playerVO.level, shirtId, out playerView)
					.GetPlayerFieldPosition(playerVO.gridPoint, facingUp, container, out playerPosition)
					.ResizeAndAttachPlayerToField(playerView, container, playerPosition);
			}
		}

		private void UpdateStats()
		{
			view.ShowStats(_postMatchData.SimulationResults.home.gameStats, _postMatchData.SimulationResults.away.gameStats, localization);
		}

		private void UpdateQuote()
		{
			PostMatchQuoteVO playerQuote;

			// The user's quote comes from the home results only if the user is home. In every
			// other case, including a user on neither team, the away quote is used.
			if (IsOwnTeam(_postMatchData.match.homeTeam.ID))
			{
				playerQuote = _postMatchData.SimulationResults.home.quote;
			}
			else
			{
				playerQuote = _postMatchData.SimulationResults.away.quote;
			}

			string team = IsOwnTeam(_postMatchData.match.homeTeam.ID) ? _postMatchData.match.homeTeam.name : _postMatchData.match.awayTeam.name;
			string opponent = IsOwnTeam(_postMatchData.match.homeTeam.ID) ? _postMatchData.match.awayTeam.name : _postMatchData.match.homeTeam.name;

			// The {team} and {oppteam} placeholders are filled in after the localized text has
			// been fetched.
			string quote = localization.GetText(playerQuote.post_match_quote)
				.Replace("{team}", team)
				.Replace("{oppteam}", opponent);

			string reason = localization.GetText(playerQuote.post_match_reason)
			.Replace("{team}", team)
			.Replace("{oppteam}", opponent);

			view.quoteHeader.text = quote;
			view.quoteDetail.text = "\"" + reason + "\"";
			// For practice competitions the text is still set, but the container is hidden.
			view.quoteContainer.gameObject.SetActive(!_schedule.CompetitionType.IsPractice());
		}

		private void RecievePayload()
		{
			// This cast throws if the payload is not a PostMatchVO.
			_postMatchData = (PostMatchVO)payload;
			// _schedule feeds the match list cell, the practice checks and the tracking arguments.
			_schedule = MatchScheduleFacade.MatchProvider.GetScheduleByID(_postMatchData.match.matchId);
			_simulationMediator.SetPayload(_postMatchData.SimulationResults);
		}

		private bool IsOwnTeam(string ID)
		{
			// Ordinal string equality between a team ID and the user ID; a null on either side is
			// simply unequal.
			return UserController.userID == ID;
		}

		private void UpdatePlayerStatsViews()
		{
			bool isOwnTeam = IsOwnTeam(_postMatchData.match.homeTeam.ID);
			// Chooses the user's simulation results and players, falling back to the away side
			// when the user is not the home team.
			SimulationResultVO simResult = isOwnTeam ? _postMatchData.SimulationResults.home : _postMatchData.SimulationResults.away;

			IList<PlayerVO> playerVOs = isOwnTeam ? _postMatchData.match.homeTeam.players : _postMatchData.match.awayTeam.players;
			// The players are ordered by type, and OrderBy keeps the original order among players
			// of equal type.
			playerVOs = playerVOs.OrderBy(p => p.type).ToList();
			// The XP gain is looked up once, for PlayerTypes.STR and the match drill, and that
			// same value is used for every player.
			StatXpGain xp = DrillModel.GetXpForPlayerAndDrill(PlayerTypes.STR, DrillType.match);

			foreach (PlayerVO playerVO in playerVOs)
			{
				// Each pooled cell is recorded in _playerStats so that it can be returned to the
				// pool on disappear.
				GameObject cellRoot = AssetPool.GetFromPool("Matches/PostMatchPlayerStatCell");
				PostMatchPlayerStatsCell cell = cellRoot.GetComponent<PostMatchPlayerStatsCell>();

				TeamPlayerData player = UserTeam.PlayerByID(playerVO.ID);

				cell.UpdateWithPlayer(player);
				// The cell keeps its world position when re-parented, so its local scale is reset
				// to one afterwards.
				cell.transform.SetParent(view.playerStatsContainer.content, true);
				cell.transform.localScale = Vector3.one;

				cell.infoIcon.sprite = GetInfoIconForPlayer(simResult, playerVO.ID);

				int xpDiff = GetXpDiffForPlayerById(player, xp);

				StarRatingRenderer.Render(cell.levelRatingBar, playerVO, xpDiff, true);

				_playerStats.Add(cellRoot);
			}

			// Tweens the list to vertical normalized position 1, the top, over half a second.
			view
				.playerStatsContainer
				.DOVerticalScrollTo(1, 0.5f);
		}

		private int GetXpDiffForPlayerById(TeamPlayerData player, StatXpGain xp)
		{
			return LevelUtil.GetDiffForXpGain(player, xp);
		}

		private Sprite GetInfoIconForPlayer(SimulationResultVO simResult, string playerID)
		{
			// Injury takes priority over a red card, and a red card over a yellow card. The result
			// is null when none of these apply.
			Sprite infoIcon = null;
			if (simResult.InjuredPlayers.Contains(playerID))
			{
				infoIcon = AssetsCache.GetSpriteByName("icon_injured");
			}
			else if (simResult.redCardPlayers.Contains(playerID))
			{
				infoIcon = AssetsCache.GetSpriteByName("icon_red_card");
			}
			else if (simResult.yellowCardPlayers.Contains(playerID))
			{
				infoIcon = AssetsCache.GetSpriteByName("icon_yellow_card");
			}

			return infoIcon;
		}

		private void ReturnPlayerStatsCellsToPool()
		{
			foreach (GameObject obj in _playerStats)
			{
				AssetPool.ReturnToPool(obj);
			}
			_playerStats.Clear();
		}

		private void OnCloseClick()
		{
			// The view is closed before the closed signal is dispatched with the match ID.
			ViewManager.CloseView(this, null, CloseType.Ok);
			ClosedPostMatchSignal.Dispatch(_postMatchData.match.matchId);
		}
	}
}
