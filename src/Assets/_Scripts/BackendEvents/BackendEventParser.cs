using System.Collections.Generic;
using System;
using LitJson;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.BackendEvents
{
    public class BackendEventParser : IBackendEventParser
    {
        [Inject]
        public IBaconLogger BaconLogger { get; set; }

        public IList<IBackendEvent> ParseEvents(JsonData jsonData)
        {
            IList<JsonData> jsonEvents = jsonData.AsArray;

            var result = new List<IBackendEvent>();

            foreach (JsonData json in jsonEvents)
            {
                IBackendEvent parseEvent = ParseEvent(json);
                if (parseEvent != null)
                    result.Add(parseEvent);
            }

            return result;
        }

        public IBackendEvent ParseEvent(JsonData eventJson)
        {
            string type = eventJson.ParseString("type");
            if (!Enum.IsDefined(typeof(BackendEventType), type))
            {
                BaconLogger.LogWarning("Unknown backend event: " + type);
                return null;
            }

            var parsedEvent = (BackendEventType) Enum.Parse(typeof(BackendEventType), type);
            var backendEvent = new BackendEvent();
            backendEvent.Id = eventJson.ParseString("id");
            backendEvent.BackendEventType = parsedEvent;
            backendEvent.JsonData = eventJson["payload"];
            return backendEvent;
        }
    }
}
