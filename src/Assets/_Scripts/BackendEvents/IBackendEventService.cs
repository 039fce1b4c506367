namespace Alsanor.RoadToGlory.BackendEvents
{
    public interface IBackendEventService
    {
        void HandleEvents(params IBackendEvent[] events);
        void ConsumeEvent(string eventId);
    }
}
