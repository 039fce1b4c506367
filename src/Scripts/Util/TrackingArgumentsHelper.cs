using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Util
{
    public class TrackingArgumentsHelper : ITrackingArgumentsHelper
    {
        public Dictionary<string, object> AddArgumentsToParameters(Dictionary<string, object> dict, object[] args = null)
        {
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    dict["st" + (i + 1)] = args[i];
                }
            }
            return dict;
        }
    }
}
