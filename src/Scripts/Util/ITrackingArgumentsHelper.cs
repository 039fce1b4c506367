/*
 * Takes a parameter dictionary and optional args that default to null, and returns a dictionary.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Util
{
    public interface ITrackingArgumentsHelper
    {
        Dictionary<string, object> AddArgumentsToParameters(Dictionary<string, object> dict, object[] args = null);
    }
}
