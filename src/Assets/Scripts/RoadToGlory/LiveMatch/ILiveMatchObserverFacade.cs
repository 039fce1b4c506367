namespace Alsanor.RoadToGlory.LiveMatch
{
    public interface ILiveMatchObserverFacade
    {
        ILiveMatchObserver Get();

        void UpdateLiveMatchObserver();
    }
}
