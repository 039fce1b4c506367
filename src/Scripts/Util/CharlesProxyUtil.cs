using System.Net;

namespace Alsanor.RoadToGlory.Util
{
    public static class CharlesProxyUtil
    {
        public static WebProxy CreateProxy()
        {
            return null;
        }
    }
}
