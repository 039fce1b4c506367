/*
 * Puts an event name and its optional arguments into one array, with the name first, and lets the
 * injected helper fill a new dictionary from that array.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Tracking
{
    public class EventParameterAdder : IEventParameterAdder
    {
        [Inject]
        public ITrackingArgumentsHelper TrackingArgumentsHelper { get; set; }
        
        public Dictionary<string, object> AddParameters(string name, object[] args = null)
        {
            var data = new Dictionary<string, object>();

            var parameters = new List<object>();
            parameters.Add(name);

            // A null args array leaves the name as the only entry.
            if (args != null)
            {
                parameters.AddRange(args);
            }

            
            TrackingArgumentsHelper.AddArgumentsToParameters(data, parameters.ToArray());
            return data;
        }
    }
}
