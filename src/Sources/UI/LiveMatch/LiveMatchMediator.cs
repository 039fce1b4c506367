/*
 * Runs the live match popup: it replays a match's simulation and drives score, stats, timeline,
 * clock and header from it. On register it gets four sub-mediators from the factory. Each time the
 * view appears it waits until all four have loaded, polling through the tick engine if needed.
 * Then it wires the buttons, resets the display and starts the simulation at the payload's tick.
 * Each processed game event updates the sub-mediators. The event with tick id 500 ends the watch
 * and swaps to the match result view. On disappearing it stores the match id, current tick and
 * time in PlayerPrefs and detaches its handlers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Alsanor.RoadToGlory.Game;
using Alsanor.RoadToGlory.LiveMatch;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.RoadToGlory.UI.Simulation;
using Alsanor.RoadToGlory.UI.Simulation.MatchStats;
using Alsanor.RoadToGlory.UI.Simulation.Score;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.UI.LiveMatch
{
    /// <summary>
    /// Payload for opening this popup: the match data plus the tick at which the simulation starts.
    /// </summary>
    public class LiveMatchPayload
    {
        public PostMatchVO PostMatchVo;
        public int CurrentTickId;

        public LiveMatchPayload(PostMatchVO postMatchVo, int currentTickId)
        {
            PostMatchVo = postMatchVo;
            CurrentTickId = currentTickId;
        }
    }
    
    public class LiveMatchMediator : Strange.Mediators.Mediator<LiveMatchView>, ITickable
    {
        /// <summary>
        /// PlayerPrefs keys written in OnViewWillDisappear each time the view goes away.
        /// </summary>
        public const string LiveMatchCloseMatchId = "simulation_close_match_id";
        public const string LiveMatchCloseTickId = "simulation_close_tick_id";
        public const string LiveMatchCloseTime = "simulation_close_time";

        private MatchSchedule _schedule;
        
        private SimulationMediator _simulationMediator;
        private ScoreMediator _scoreMediator;
        private MatchStatsMediator _matchStatsMediator;
        private MatchTimelineMediator _matchTimelineMediator;

        /// <summary>
        /// Reset on each appearance and set when tick 500 is processed. It stops the end sequence
        /// from running twice and changes what the close button does.
        /// </summary>
        private bool _watchedLiveMatchUntilTheEnd;
        
        private List<Strange.Mediators.IMediator> _subMediators;
        
        [Inject]
        public IMatchScheduleFacade ScheduleFacade { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public IStarRatingRenderer StarRatingRenderer { get; set; }

        [Inject]
        public IMediatorFactory MediatorFactory { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }
        
        [Inject]
        public ITimeUtil TimeUtil { get; set; }
        
        [Inject]
        public IEmblemDataModel EmblemDataModel { get; set; }

        [Inject]
        public ITickEngine TickEngine { get; set; }
        
        [Inject]
        public ILiveMatchObserverFacade LiveMatchObserverFacade { get; set; }
        
        [Inject]
        public LoadUserProfileSignal LoadProfileSignal { get; set; }

        [Inject]
        public LoadPracticeUserProfileSignal LoadPracticeUserProfileSignal { get; set; }
        
        [Inject]
        public LoadMatchCollectRewardsSignal LoadMatchCollectRewardsSignal { get; set; }
        
        [Inject]
        public LiveMatchViewedSignal LiveMatchViewedSignal { get; set; } 
        
        /// <summary>
        /// Casts the generic payload; anything other than a LiveMatchPayload gives null, and the
        /// properties below then fail.
        /// </summary>
        private LiveMatchPayload LiveMatchPayload => payload as LiveMatchPayload;
        
        private PostMatchVO PostMatchVo => LiveMatchPayload.PostMatchVo;

        public override Strange.Mediators.MediatorType MediatorType => Strange.Mediators.MediatorType.Popup;

        public override void OnRegister()
        {
            base.OnRegister();
            
            _subMediators = new List<Strange.Mediators.IMediator>();

            _simulationMediator = (SimulationMediator)MediatorFactory.GetMediator(view.SimulationView);
            _scoreMediator = (ScoreMediator)MediatorFactory.GetMediator(view.ScoreView);
            _matchStatsMediator = (MatchStatsMediator)MediatorFactory.GetMediator(view.MatchStatsView);
            _matchTimelineMediator = (MatchTimelineMediator)MediatorFactory.GetMediator(view.MatchTimelineView);
            
            AddSubMediators();
        }

        private void AddSubMediators()
        {
            _subMediators.Add(_simulationMediator);
            _subMediators.Add(_scoreMediator);
            _subMediators.Add(_matchStatsMediator);
            _subMediators.Add(_matchTimelineMediator);
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            _watchedLiveMatchUntilTheEnd = false;

            // Loaded sub-mediators get OnViewWillAppear now. If any is not loaded yet, the whole
            // method runs again from Tick, so loaded ones receive the call again on each retry.
            var allMediatorsLoaded = true;
            _subMediators.ForEach(
                mediator =>
                {
                    if (mediator.viewDidLoad)
                    {
                        mediator.OnViewWillAppear();
                    }
                    else
                    {
                        allMediatorsLoaded = false;
                    }
                });

            if (allMediatorsLoaded)
            {
                PrepareAndShow();
            }
            else
            {
                // Schedules Tick after 0.1 seconds to retry. PrepareAndShow runs only once all
                // four sub-mediators report viewDidLoad.
                TickEngine.Add(this, 0.1f, false);
            }
        }

        private void PrepareAndShow()
        {
            view.closeButton.onClick.AddListener(OnCloseClick);
            
            // Must come before ShowLiveMatch: it sets _schedule, which UpdateTeamLogos and the
            // profile buttons read.
            UpdateViewWithSchedule();
            
            // These lambdas are anonymous and cannot be removed one by one, so OnViewWillDisappear
            // clears these buttons with RemoveAllListeners.
            view.homeProfileButton.onClick.AddListener(() => HandleProfileButtonClicked(PostMatchVo.match.homeTeam.ID));
            view.awayProfileButton.onClick.AddListener(() => HandleProfileButtonClicked(PostMatchVo.match.awayTeam.ID));

            _simulationMediator.OnGameEventProcessed += HandleGameEventProcessed;

            // Resets score, clock and the minute progress (0 of 90) before the simulation starts
            // sending events.
            _scoreMediator.SetScore(0, 0);
            view.Time.text = "0'";
            view.RadialTimeProgressBar.ChangeProgress(0, 90);
            
            // During the FTUE the close button is labelled as a skip, and OnCloseClick then goes
            // to the result view rather than just closing.
            string closeButtonLabelKey = UserController.IsFTUE() ? "skip_match_button" : "button_close";
            view.CloseButtonLabel.text = LocalizationService.GetText(closeButtonLabelKey).ToUpper();
            
            ShowLiveMatch();
        }

        private void HandleGameEventProcessed(GameEvent gameEvent)
        {
            UpdateTime(gameEvent);
            _matchStatsMediator.ProcessGameEvent(gameEvent);
            _scoreMediator.ProcessGameEvent(gameEvent);
            _matchTimelineMediator.ProcessGameEvent(gameEvent);

            // Checked after the sub-mediators have handled the event, so the last event is shown
            // before the result view opens.
            CheckEndOfMatch(gameEvent.TickId);
        }

        private void CheckEndOfMatch(int tickId)
        {
            // The flag makes this run once per appearance even if tick 500 is processed again.
            if (tickId == 500 && !_watchedLiveMatchUntilTheEnd)
            {
                _watchedLiveMatchUntilTheEnd = true;
                _matchTimelineMediator.AddWhistleToTimeline(localization.GetText("timeline_match_ended"), false);
                
                NavigateToMatchResultView();
            }
        }

        private void NavigateToMatchResultView()
        {
            // The result view gets the PostMatchVO returned by the signal, not the payload's. On
            // failure the error is only logged and this popup stays open.
            LoadMatchCollectRewardsSignal.Dispatch(PostMatchVo.match.matchId, postMatchVo =>
            {
                ViewManager.CloseView(this);
                ViewManager.OpenView(ViewType.match_result, postMatchVo);
            }, (exp) =>
            {
                Alsanor.Services.ErrorAnalytics.Log.Error(
                    $"Failed to get postmatchvo for {PostMatchVo.match.matchId}");
            });
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            // Saved on every disappearance, whether the match ended or was closed early, so the
            // stored tick is wherever the simulation stood.
            PlayerPrefs.SetString(LiveMatchCloseMatchId, LiveMatchPayload.PostMatchVo.match.matchId);
            PlayerPrefs.SetInt(LiveMatchCloseTickId, _simulationMediator.CurrentTickId);
            // Invariant culture keeps the stored time text the same format in every locale.
            PlayerPrefs.SetString(LiveMatchCloseTime, TimeUtil.CurrentTime.ToString(CultureInfo.InvariantCulture));
            
            _subMediators.ForEach(
                mediator =>
                {
                    mediator.OnViewWillDisappear();
                });
            
            view.closeButton.onClick.RemoveListener(OnCloseClick);
            
            view.homeProfileButton.onClick.RemoveAllListeners();
            view.awayProfileButton.onClick.RemoveAllListeners();


            _simulationMediator.OnGameEventProcessed -= HandleGameEventProcessed;
        }

        private void ShowLiveMatch()
        {
            // The simulation is set up and sub-mediators prepared first. It is started from the
            // payload's tick last, so the handlers are ready before events flow.
            _simulationMediator.Initialize(PostMatchVo.match.matchId, PostMatchVo.SimulationResults);
            _simulationMediator.SetTeams(PostMatchVo.match.homeTeam, PostMatchVo.match.awayTeam);
            
            _matchTimelineMediator.SetTeams(PostMatchVo.match.homeTeam, PostMatchVo.match.awayTeam);
            _matchTimelineMediator.AddWhistleToTimeline(localization.GetText("timeline_kickoff"), true);

            UpdateStatRatings();
            UpdateTeamLogos();

            _matchStatsMediator.Setup();

            _simulationMediator.StartMatchFromTickId(LiveMatchPayload.CurrentTickId);
        }
        
        private void UpdateTime(GameEvent gameEvent)
        {
            // The clock shows the event minute, e.g. minute 45 gives "45'" and a radial bar at 45
            // of 90.
            view.Time.text = gameEvent.Minute + "'";
            
            view.RadialTimeProgressBar.ChangeProgress(gameEvent.Minute, 90, true);
        }

        private void HandleProfileButtonClicked(string teamId)
        {
            // Clicks on the user's own team do nothing. Practice matches load the profile by match
            // id. Other matches send the user's id together with the clicked team id.
            if (!IsOwnTeam(teamId))
            {
                if (_schedule.CompetitionType.IsPractice())
                {
                    LoadPracticeUserProfileSignal.Dispatch(
                        _schedule.MatchID,
                        OnLoadProfile,
                        OnError);
                }
                else
                {
                    string[] meAndParticipantId = {UserController.userID, teamId};
                    LoadProfileSignal.Dispatch(
                        meAndParticipantId,
                        OnLoadProfile,
                        OnError);
                }
            }
        }
        
        private void OnLoadProfile(UserProfilesVO profile)
        {
            ViewManager.OpenView(ViewType.user_profile, profile);
        }

        private void OnError(Exception error)
        {
            ViewManager.OpenView(ViewType.modal_failure, error.Message);
        }

        private void UpdateStatRatings()
        {
            StarRatingRenderer.Render(view.homeRating, PostMatchVo.match.homeTeam.players, true);
            StarRatingRenderer.Render(view.awayRating, PostMatchVo.match.awayTeam.players, true);
        }

        private void UpdateTeamLogos()
        {
            view.HomeTeamLogo.sprite = EmblemDataModel.GetEmblem(_schedule.HomeTeam.CustomizationData.EmblemId);
            view.AwayTeamLogo.sprite = EmblemDataModel.GetEmblem(_schedule.AwayTeam.CustomizationData.EmblemId);
        }
        
        private void UpdateViewWithSchedule()
        {
            string matchId = LiveMatchPayload.PostMatchVo.match.matchId;
            if (matchId != null)
            {
                _schedule = ScheduleFacade.MatchProvider.GetScheduleByID(matchId);

                string competitionTypeAsString = GetCompetitonTypeAsString(_schedule.CompetitionType);
                
                view.InitHeaderWithSchedule(_schedule, competitionTypeAsString);
            }
        }
        
        /// <summary>
        /// Maps the competition type to a localization key; for example, cup gives the localized
        /// "matches_matchtype_cup". The three practice types share one key, and any type not listed
        /// falls back to its unlocalized enum name.
        /// </summary>
        private string GetCompetitonTypeAsString(CompetitionType competitionType)
        {
            var text = string.Empty;
            switch(competitionType)
            {
                case CompetitionType.amateur_league:
                    text = "ftue_live_match_header";
                    break;
                case CompetitionType.cup:
                    text = "matches_matchtype_cup";
                    break;
                case CompetitionType.league:
                    text = "matches_matchtype_league";
                    break;
                case CompetitionType.practice_local:
                case CompetitionType.practice_national:
                case CompetitionType.practice_international:
                    text = "matches_matchtype_practice";
                    break;
            }

            if (!string.IsNullOrEmpty(text))
            {
                return LocalizationService.GetText(text);
            }
            return competitionType.ToString();
        }
        
        private bool IsOwnTeam(string ID)
        {
            // A team counts as the user's own when its ID equals the user ID.
            return UserController.userID == ID;
        }

        private void OnCloseClick()
        {
            // After the match has ended, close opens the result view again, e.g. when the first
            // attempt to load rewards failed.
            if (_watchedLiveMatchUntilTheEnd)
            {
                NavigateToMatchResultView();
                return;
            }

            if (UserController.IsFTUE())
            {
                // The flag is always false at this point, so true is dispatched.
                LiveMatchViewedSignal.Dispatch(!_watchedLiveMatchUntilTheEnd);
                NavigateToMatchResultView();
            }
            else
            {
                ViewManager.CloseView(this);
            }
        }

        /// <summary>
        /// One-shot retry: it unregisters itself and ignores delta, then reruns OnViewWillAppear,
        /// which may schedule another tick.
        /// </summary>
        public void Tick(float delta, float totalDuration = 0)
        {
            TickEngine.Remove(this);
            OnViewWillAppear();
        }
    }
}
