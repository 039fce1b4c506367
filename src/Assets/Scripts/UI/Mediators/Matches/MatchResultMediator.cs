/*
 * Shows the popup with a finished match's result: score, team names and emblems, competition and
 * round labels, a win, loss or draw message and the rewards. It then plays a reveal animation and
 * hands over to the post-match view. On appear it subscribes to taps, reads the PostMatchVO
 * payload, looks up the schedule for its match id and fills the view from both. RecievePayload
 * must run before InitializeView, because InitializeView reads the stored payload and schedule.
 * After the reveal animation's callback, a reminder waits DURATION seconds and then closes this
 * popup and opens post_match with the same payload; a tap does that hand-over at once.
 */
using strange.extensions.mediation.impl;
using TMPro;
using Alsanor.RoadToGlory.Game;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Service;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UI.Simulation;
using Alsanor.RoadToGlory.UI.Simulation.Score;
using Alsanor.RoadToGlory.UI.Util;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;
using Alsanor.RoadToGlory.Teams;
using UnityEngine;
using UnityEngine.UI;
using Animator = UnityEngine.Animator;
using Color = UnityEngine.Color;

namespace Alsanor.RoadToGlory.Mediators
{
    public class MatchResultMediator : Mediator<MatchResultView>
    {
        /// <summary>
        /// Seconds the result stays on screen after the reveal callback before the popup moves on
        /// by itself.
        /// </summary>
        private const float DURATION = 3f;
        /// <summary>
        /// Animator bool parameter, set to true only for a cup match when the user is cup champion.
        /// </summary>
        private const string WonCupFinalFlag = "WonCupFinal";

        [Inject] public IMatchScheduleFacade MatchScheduleFacade { get; set; }
        [Inject] public IEmblemDataModel EmblemDataModel { get; set; }
        [Inject] public IUserController UserController { get; set; }
        [Inject] public ICupsModel CupsModel { get; set; }
        [Inject] public IReminderUtil ReminderUtil { get; set; }
        [Inject] public IBigNumbersUtil BigNumbersUtil { get; set; }
        [Inject] public ICupLocalizationHelper CupLocalizationHelper { get; set; }
        [Inject] public ILeagueModel LeagueModel { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        private PostMatchVO _postMatchVo;
        private MatchSchedule _matchSchedule;
        /// <summary>
        /// Set by a tap so that a reveal callback arriving afterwards does not schedule a second
        /// hand-over; OnViewRendered clears it on each show.
        /// </summary>
        private bool _animationIsSkipped;
        /// <summary>
        /// Handle of the pending auto-advance reminder: null until the reveal callback schedules
        /// it, and null again once the hand-over runs.
        /// </summary>
        private ITickable _postMatchReminder;

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            AddListeners();
            RecievePayload();
            InitializeView();
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();

            RemoveListeners();
        }

        public override void OnViewRendered()
        {
            _animationIsSkipped = false;
            PlayAnimation();
        }

        private void AddListeners()
        {
            view.OnViewTouched += HandleViewTouched;
        }

        private void RemoveListeners()
        {
            view.OnViewTouched -= HandleViewTouched;
        }

        private void RecievePayload()
        {
            // Only a PostMatchVO payload updates the two fields; any other payload leaves them as
            // they were.
            PostMatchVO postMatchVo = payload as PostMatchVO;
            if (postMatchVo != null)
            {
                _postMatchVo = postMatchVo;
                // The schedule, found by the match id, supplies the competition type and the
                // result that drive the labels and the outcome message.
                _matchSchedule = MatchScheduleFacade.MatchProvider.GetScheduleByID(_postMatchVo.match.matchId);
            }
        }


        private void InitializeView()
        {
            string rewardHeaderText = localization.GetText("result_animation_rewards_header");
            view.RewardListView.ShowRewards(rewardHeaderText, _postMatchVo.rewards, BigNumbersUtil);

            // The static score and the fading score get the same numbers, e.g. "2" and "1" for a
            // 2-1 home win.
            view.ScoreView.HomeScore.text = _postMatchVo.match.homeGoals.ToString();
            view.ScoreView.AwayScore.text = _postMatchVo.match.awayGoals.ToString();

            view.ScoreFadeView.HomeScore.text = _postMatchVo.match.homeGoals.ToString();
            view.ScoreFadeView.AwayScore.text = _postMatchVo.match.awayGoals.ToString();

            view.LeagueLabel.text = localization.GetText(_matchSchedule.CompetitionType.LocalizationKey());

            view.HomeTeamNameLabel.text = _postMatchVo.match.homeTeam.name;
            view.AwayTeamNameLabel.text = _postMatchVo.match.awayTeam.name;

            view.HomeTeamLogoImage.sprite = EmblemDataModel.GetEmblem(_postMatchVo.match.homeTeam.CustomizationData.EmblemId);
            view.AwayTeamLogoImage.sprite = EmblemDataModel.GetEmblem(_postMatchVo.match.awayTeam.CustomizationData.EmblemId);

            SetMatchOutcomeMessage();

            // The animator learns before the reveal whether to play the cup-final win variant.
            view.ResultAnimator.SetBool(WonCupFinalFlag, _matchSchedule.CompetitionType == CompetitionType.cup && CupsModel.IsUserChampion);

            view.MatchRoundLabel.text = GetMatchRoundLabel();
        }

        private string GetMatchRoundLabel()
        {
            string label = string.Empty;
            // League rounds pass the schedule's MatchIndex and the league's total match count to
            // the format, e.g. 5 and 34; cup rounds map the round number to a key; any other
            // competition type gets an empty label.
            if (_matchSchedule.CompetitionType == CompetitionType.league)
            {
                int matchIndex = _matchSchedule.GetAdditionalScheduleData<AdditionalLeagueData>().MatchIndex;
                int matchCount = LeagueModel.GetTotalLeagueMatchCount();
                label = localization.GetText("result_animation_match_nr_league", matchIndex, matchCount);
            }
            else if (_matchSchedule.CompetitionType == CompetitionType.cup)
            {
                int round = CupsModel.GetCupRoundForSchedule(_matchSchedule);
                label = localization.GetText(CupLocalizationHelper.GetKeyForCupRound(round));
            }

            return label;
        }

        private void SetMatchOutcomeMessage()
        {
            string resultText;
            Color resultTextColor;
            // The message follows the schedule's result, not the goals: a loss is red and reads
            // "eliminated" in a cup, a win is green and in a cup says champion or next stage, and
            // any other result is shown as a grey draw.
            if (_matchSchedule.result == MatchResult.PlayerLost)
            {
                resultTextColor = Colors.BULLET_RED;
                resultText = _matchSchedule.CompetitionType == CompetitionType.cup
                        ? "result_animation_player_eliminated"
                        : "result_animation_player_lost";
            }
            else if (_matchSchedule.result == MatchResult.PlayerWon)
            {
                resultTextColor = Colors.BULLET_GREEN;
                if (_matchSchedule.CompetitionType == CompetitionType.cup)
                {
                    resultText = CupsModel.IsUserChampion
                            ? "result_animation_cup_champion"
                            : "result_animation_cup_next_stage";
                }
                else
                {
                    resultText = "result_animation_player_won";
                }
            }
            else
            {
                resultTextColor = Colors.LIGHT_GREY;
                resultText = "result_animation_draw";
            }

            view.MatchOutcomeLabel.text = localization.GetText(resultText);
            view.MatchOutcomeLabel.color = resultTextColor;
        }

        private void PlayAnimation()
        {
            string revealTriggerName = "RevealResult";

            // When the reveal finishes, the auto-advance is scheduled only if no tap has already
            // moved the view on.
            view.ResultAnimator.TriggerWithCallback(revealTriggerName, () =>
            {
                if (!_animationIsSkipped)
                {
                    _postMatchReminder = ReminderUtil.SetReminder(DURATION, OpenPostMatchView);
                }
            });
        }

        private void OpenPostMatchView(ITickable tickable)
        {
            // After a tap that comes before the reveal callback, the handle passed in here is
            // still null.
            ReminderUtil.RemoveReminder(tickable);
            _postMatchReminder = null;

            // This popup is closed first, then post_match opens with the same payload so it gets
            // the match and rewards.
            ViewManager.CloseView(this, null, CloseType.Ok);
            ViewManager.OpenView(ViewType.post_match, _postMatchVo);
        }

        private void HandleViewTouched()
        {
            // The flag is set before the hand-over so that a reveal callback arriving later does
            // nothing.
            _animationIsSkipped = true;
            OpenPostMatchView(_postMatchReminder);
        }
    }
}
