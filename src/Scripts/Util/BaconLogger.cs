using UnityEngine;

namespace Alsanor.RoadToGlory.Util
{
    public class BaconLogger : IBaconLogger
    {
        public void Log(object message)
        {
            Debug.Log(message);
        }

        public void LogWarning(object message)
        {
            Debug.LogWarning(message);
        }

        public void LogError(object message)
        {
            Debug.LogError(message);
        }
    }
}
