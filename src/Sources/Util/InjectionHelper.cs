/*
 * Creates objects and runs them through the Strange injector so their [Inject] members are filled
 * before the objects are returned.
 */
namespace Alsanor.RoadToGlory.Util
{
    using System;

    using strange.extensions.injector.api;


    public class InjectionHelper : IInjectionHelper
    {
        [Inject]
        public IInjectionBinder InjectionBinder { get; set; }

        public T CreateNewAndInject<T>() where T : new()
        {
            // For value types default(T) is not null, so the default value is used; reference
            // types are built with new T().
            var instance = default(T) != null ? default(T) : new T();
            InjectionBinder.injector.Inject(instance);
            return instance;
        }

        public object CreateNewAndInject(Type t)
        {
            // Activator needs a public parameterless constructor on t.
            var instance = Activator.CreateInstance(t);
            InjectionBinder.injector.Inject(instance);
            return instance;
        }
    }
}
