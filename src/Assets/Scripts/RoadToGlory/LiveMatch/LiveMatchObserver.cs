using System;
using System.Linq;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.LiveMatch
{
    public class LiveMatchObserver : ILiveMatchObserver, ITickable
    {
        private const float CheckIntervalInSeconds = 5f;

        [Inject]
        public IMatchScheduleModel ScheduleModel { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        [Inject]
        public ITickEngine TickEngine { get; set; }

        [Inject]
        public LoadMatchDataSignal LoadMatchDataSignal { get; set; }

        public event Action<MatchSchedule> OnLiveMatchEnded;

        public event Action OnLiveMatchStarted;

        private MatchSchedule _schedule;
        private PostMatchVO _match;

        public PostMatchVO ActiveLiveMatch
        {
            get { return _match; }
        }

        public MatchSchedule ActiveLiveMatchSchedule
        {
            get { return _match == null ? null : _schedule; }
        }

        public int CurrentTickId
        {
            get
            {
                if (_schedule == null)
                {
                    return 1;
                }
                double elapsed = (TimeUtil.CurrentTime - _schedule.matchDate).TotalSeconds;
                int tick = 1 + (int)(elapsed * Constants.TOTAL_SIMULATION_TICKS / Constants.LIVE_MATCH_DURATION_IN_SECONDS);
                return Math.Max(1, Math.Min(Constants.TOTAL_SIMULATION_TICKS, tick));
            }
        }

        public void StartObserving()
        {
            TickEngine.Add(this, CheckIntervalInSeconds, true);
        }

        public void StopObserving()
        {
            TickEngine.Remove(this);
        }

        public void Tick(float delta, float totalDuration)
        {
            UpdateActiveLiveMatchIfAvailable();
        }

        public bool HasActiveLiveMatch()
        {
            return _match != null;
        }

        public void UpdateActiveLiveMatchIfAvailable()
        {
            if (_schedule != null && !IsLive(_schedule))
            {
                var ended = _schedule;
                bool wasStarted = _match != null;
                _schedule = null;
                _match = null;
                if (wasStarted && OnLiveMatchEnded != null)
                {
                    OnLiveMatchEnded(ended);
                }
            }
            if (_schedule != null)
            {
                return;
            }
            var live = ScheduleModel.GetSchedules().FirstOrDefault(IsLive);
            if (live == null)
            {
                return;
            }
            _schedule = live;
            LoadMatchDataSignal.Dispatch(live.MatchID, match =>
            {
                if (_schedule != live)
                {
                    return;
                }
                _match = match;
                if (OnLiveMatchStarted != null)
                {
                    OnLiveMatchStarted();
                }
            }, error =>
            {
                if (_schedule == live)
                {
                    _schedule = null;
                }
            });
        }

        private bool IsLive(MatchSchedule schedule)
        {
            var now = TimeUtil.CurrentTime;
            return now >= schedule.matchDate && now < schedule.matchDate.AddSeconds(Constants.LIVE_MATCH_DURATION_IN_SECONDS);
        }
    }
}
