/*
 * Returns parameters for a CardUsageAction; uncoveredCards defaults to -1 when omitted.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface ICardUsageParameterAdder
    {
        Dictionary<string, object> AddParameters(CardUsageAction action, int uncoveredCards = -1);
    }
}
