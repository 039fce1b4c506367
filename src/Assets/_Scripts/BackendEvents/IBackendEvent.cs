using LitJson;

namespace Alsanor.RoadToGlory.BackendEvents
{
    public interface IBackendEvent
    {
        string Id { get; set; }
        BackendEventType BackendEventType { get; set; }
        JsonData JsonData { get; set; }
    }
}
