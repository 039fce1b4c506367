using System;
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Util
{
    public static class ViewServiceLocator
    {
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();

        public static void Clear()
        {
            Services.Clear();
        }

        public static void Register<T>(T service)
        {
            Services[typeof(T)] = service;
        }

        public static T Get<T>()
        {
            object service;
            if (!Services.TryGetValue(typeof(T), out service))
            {
                throw new InvalidOperationException("No view service registered for " + typeof(T).Name);
            }
            return (T)service;
        }
    }
}
