using LitJson;

namespace Alsanor.RoadToGlory.BackendEvents
{
    public class BackendEvent : IBackendEvent
    {
        public string Id { get; set; }
        public BackendEventType BackendEventType { get; set; }
        public JsonData JsonData { get; set; }
    }
}
