namespace Alsanor.RoadToGlory.BackendEvents
{
    public interface IBackendEventHandler
    {
        void Handle(IBackendEvent backendEvent);
    }
}
