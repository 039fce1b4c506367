using System.Collections.Generic;
using Alsanor.RoadToGlory.BackendEvents.Parsers;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.BackendEvents
{
    public class BackendEventService : IBackendEventService
    {
        private readonly Dictionary<BackendEventType, IBackendEventHandler> _eventHandlers = new Dictionary<BackendEventType, IBackendEventHandler>();

        [Inject]
        public ILeagueProgressionEventHandler LeagueProgressionEventHandler { get; set; }

        [Inject]
        public IBackendService BackendService { get; set; }

        [Inject]
        public IBackendRequestFactory BackendRequestFactory { get; set; }

        [Inject]
        public IBaconLogger BaconLogger { get; set; }

        [Inject]
        public ConsumeBackendEventSignal ConsumeBackendEventSignal { get; set; }

        [PostConstruct]
        public void OnPostConstruct()
        {
            _eventHandlers.Add(LeagueProgressionEventHandler.EventKey, (IBackendEventHandler) LeagueProgressionEventHandler);
        }

        public void HandleEvents(params IBackendEvent[] events)
        {
            foreach (IBackendEvent backendEvent in events)
            {
                IBackendEventHandler eventHandler;
                _eventHandlers.TryGetValue(backendEvent.BackendEventType, out eventHandler);

                if (eventHandler == null)
                {
                    BaconLogger.LogWarning("No event parser for: " + backendEvent.BackendEventType);
                    continue;
                }

                eventHandler.Handle(backendEvent);
            }
        }

        public void ConsumeEvent(string eventId)
        {
            if ("cheat_event".Equals(eventId))
                return;
            
            ConsumeBackendEventSignal.Dispatch(
                eventId,
                delegate
                {

                },
                delegate
                {

                });
        }
    }
}
