using UnityEngine;

namespace Alsanor.RoadToGlory.Util.Extensions
{
    public static class ViewServiceExtensions
    {
        public static T GetService<T>(this MonoBehaviour behaviour)
        {
            return ViewServiceLocator.Get<T>();
        }
    }
}
