using System;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.LiveMatch
{
    // Hands itself out as the observer: its listeners hear the observer it holds, also after the join swaps it.
    public class LiveMatchObserverFacade : ILiveMatchObserverFacade, ILiveMatchObserver
    {
        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public ILiveMatchObserver DefaultObserver { get; set; }

        [Inject]
        public LiveMatchObserverFtue FtueObserver { get; set; }

        private ILiveMatchObserver _current;

        public event Action<MatchSchedule> OnLiveMatchEnded;

        public event Action OnLiveMatchStarted;

        public PostMatchVO ActiveLiveMatch
        {
            get { return _current.ActiveLiveMatch; }
        }

        public MatchSchedule ActiveLiveMatchSchedule
        {
            get { return _current.ActiveLiveMatchSchedule; }
        }

        public int CurrentTickId
        {
            get { return _current.CurrentTickId; }
        }

        public ILiveMatchObserver Get()
        {
            if (_current == null)
            {
                UpdateLiveMatchObserver();
            }
            return this;
        }

        public void UpdateLiveMatchObserver()
        {
            ILiveMatchObserver observer = UserController.IsFTUE() ? FtueObserver : DefaultObserver;
            if (observer == _current)
            {
                return;
            }
            if (_current != null)
            {
                _current.StopObserving();
                _current.OnLiveMatchStarted -= HandleLiveMatchStarted;
                _current.OnLiveMatchEnded -= HandleLiveMatchEnded;
            }
            _current = observer;
            _current.OnLiveMatchStarted += HandleLiveMatchStarted;
            _current.OnLiveMatchEnded += HandleLiveMatchEnded;
            _current.StartObserving();
        }

        public void StartObserving()
        {
            _current.StartObserving();
        }

        public void StopObserving()
        {
            _current.StopObserving();
        }

        public void UpdateActiveLiveMatchIfAvailable()
        {
            _current.UpdateActiveLiveMatchIfAvailable();
        }

        public bool HasActiveLiveMatch()
        {
            return _current.HasActiveLiveMatch();
        }

        private void HandleLiveMatchStarted()
        {
            if (OnLiveMatchStarted != null)
            {
                OnLiveMatchStarted();
            }
        }

        private void HandleLiveMatchEnded(MatchSchedule schedule)
        {
            if (OnLiveMatchEnded != null)
            {
                OnLiveMatchEnded(schedule);
            }
        }
    }
}
