using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.LiveMatch
{
    public class LiveMatchObserverFacade : ILiveMatchObserverFacade
    {
        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public ILiveMatchObserver DefaultObserver { get; set; }

        [Inject]
        public LiveMatchObserverFtue FtueObserver { get; set; }

        private ILiveMatchObserver _current;

        public ILiveMatchObserver Get()
        {
            if (_current == null)
            {
                UpdateLiveMatchObserver();
            }
            return _current;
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
            }
            _current = observer;
            _current.StartObserving();
        }
    }
}
