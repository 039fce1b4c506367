using System;

namespace Alsanor.RoadToGlory.Util
{
    public class SystemTime : ISystemTime
    {
        public DateTime UtcNow
        {
            get { return DateTime.UtcNow; }
        }

        public DateTime Now
        {
            get { return DateTime.Now; }
        }
    }
}
