/*
 * Runs a three-step match-list tutorial, and skips it once a completion flag exists in storage.
 * ShowTutorial builds the step data, highlighting the first list cells and the first separator. It
 * then opens the multi-step tutorial view with this object as the step provider and writes the
 * flag when the view closes. When the view reports step 3, a tickable renderer rewrites the
 * description label every second with a countdown to the next upcoming match. That renderer is
 * dropped on any step change, on view close, or when the app enters the background.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Ftue
{
    public class MatchListTutorial : ITutorialStepsProvider, IMatchListTutorial
    {
        /// <summary>
        /// Only the existence of this key is checked, so the stored value 1 is never read back.
        /// </summary>
        private const string MatchListTutorialCompletedKey = "MatchListTutorialCompletedKey";
        
        [Inject] public IViewManager ViewManager { get; set; }
        [Inject] public IMatchScheduleFacade MatchScheduleFacade { get; set; }
        [Inject] public ITickEngine TickEngine { get; set; }
        [Inject] public ITimeUtil TimeUtil { get; set; }
        [Inject] public ILocalizationService LocalizationService { get; set; }
        [Inject] public IBaconStorage BaconStorage { get; set; }
        [Inject] public EnterBackgroundSignal EnterBackgroundSignal { get; set; }

        private MatchTimeRenderer _matchTimeRenderer;
        private List<TutorialStepInfo> _steps;

        public void ShowTutorial(List<MatchListTableCell> matchListCells, List<MatchListSeperator> seperatorCells)
        {
            if (HasAlreadyCompletedTutorial())
            {
                return;
            }
            
            CreateSteps(matchListCells, seperatorCells);
            // The completion flag is written only in this close callback, which also stops any
            // running countdown and unhooks the background listener.
            ViewManager.OpenView(ViewType.multi_step_tutorial, this, x =>
            {
                RemoveMatchTimeRenderer();
                BaconStorage.SaveInt(MatchListTutorialCompletedKey, 1, false);
                EnterBackgroundSignal.RemoveListener(OnEnterBackground);
            });
            
            // The listener removes itself on first use, so a background event stops the countdown
            // only once per ShowTutorial.
            EnterBackgroundSignal.AddListener(OnEnterBackground);
        }

        public int TotalSteps
        {
            get { return _steps.Count; }
        }

        /// <summary>
        /// Steps are 1-based here: step 1 maps to _steps[0], and step 0 or a step above TotalSteps
        /// throws.
        /// </summary>
        public TutorialStepInfo GetInfoForStep(int step)
        {
            return _steps[step - 1];
        }

        public string TrackingKey
        {
            get { return "ExtFTUE_match_prep"; }
        }

        /// <summary>
        /// Any existing renderer is removed first, so at most one countdown ticks; only step 3
        /// starts a new one.
        /// </summary>
        public void OnStepChangedInView(MultiStepTutorialView view, int step)
        {
            RemoveMatchTimeRenderer();
            if (step == 3)
            {
                AddMatchTimeRenderer(view.DescriptionLabel);
            }
        }

        /// <summary>
        /// Nothing re-adds the renderer on return, so the label keeps its last text until the step
        /// changes again.
        /// </summary>
        private void OnEnterBackground()
        {
            EnterBackgroundSignal.RemoveListener(OnEnterBackground);
            RemoveMatchTimeRenderer();
        }

        private bool HasAlreadyCompletedTutorial()
        {
            return BaconStorage.Exists(MatchListTutorialCompletedKey);
        }

        /// <summary>
        /// Take tolerates short lists: steps 1 and 2 highlight up to two cells (headers, then whole
        /// cells), and step 3 highlights at most one.
        /// </summary>
        private void CreateSteps(List<MatchListTableCell> matchListCells, List<MatchListSeperator> seperatorCells)
        {
            _steps = new List<TutorialStepInfo>
            {
                new TutorialStepInfo
                {
                    DescriptionKey = "tutorial_popup_match_1",
                    SpeechContainerYOffsetToCenter = -350,
                    HighlightedGameObjects = matchListCells.Take(2).Select(x => x.HeaderContainer.gameObject).ToList()
                },
                new TutorialStepInfo
                {
                    DescriptionKey = "tutorial_popup_match_2",
                    SpeechContainerYOffsetToCenter = -425,
                    HighlightedGameObjects = matchListCells.Take(2).Select(x => x.gameObject).ToList()
                },
                new TutorialStepInfo
                {
                    DescriptionKey = "tutorial_popup_match_3",
                    SpeechContainerYOffsetToCenter = -250,
                    HighlightedGameObjects = matchListCells.Take(1).Select(x => x.gameObject).ToList()
                }
            };

            // First() throws InvalidOperationException when the separator list is empty.
            _steps[0].HighlightedGameObjects.Add(seperatorCells.First().gameObject);
        }

        private void AddMatchTimeRenderer(TextMeshProUGUI label)
        {
            // The step 3 description text is used as a format string, and its {0} receives the
            // formatted countdown.
            var text = LocalizationService.GetText(GetInfoForStep(3).DescriptionKey);
            var schedule = MatchScheduleFacade.MatchProvider.GetNextUpcomingMatch(CompetitionType.none);
            
            _matchTimeRenderer = new MatchTimeRenderer(label, text, schedule, TimeUtil);
            // The renderer is ticked at a one-second interval.
            TickEngine.Add(_matchTimeRenderer, 1f, true);
        }

        /// <summary>
        /// Calling this again after the renderer is gone just returns early.
        /// </summary>
        private void RemoveMatchTimeRenderer()
        {
            if (_matchTimeRenderer == null)
            {
                return;
            }
            
            TickEngine.Remove(_matchTimeRenderer);
            _matchTimeRenderer = null;
        }

        internal class MatchTimeRenderer : ITickable
        {
            private readonly TextMeshProUGUI _label;
            private readonly MatchSchedule _schedule;
            private readonly ITimeUtil _timeUtil;
            private readonly string _text;
            
            public MatchTimeRenderer(TextMeshProUGUI label, string text, MatchSchedule schedule, ITimeUtil timeUtil)
            {
                _text = text;
                _timeUtil = timeUtil;
                _schedule = schedule;
                _label = label;
            }

            public void Tick(float delta, float totalDuration = 0)
            {
                // A match time already in the past is clamped to zero, so the label shows
                // 00:00:00.
                var timeInterval = _schedule.matchDate - _timeUtil.CurrentTime;
                if (timeInterval < TimeSpan.Zero)
                {
                    timeInterval = TimeSpan.Zero;
                }
                // Hours come from TotalHours, so whole days fold into the hour field: 1 day 2 h 3
                // min 4 s renders as 26:03:04.
                var time = string.Format("{0:00}:{1:00}:{2:00}", (long)timeInterval.TotalHours, timeInterval.Minutes, timeInterval.Seconds);
                _label.text = string.Format(_text, time);
            }
        }
    }
}
