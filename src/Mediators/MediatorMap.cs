using System;
using System.Collections.Generic;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class MediatorMap
    {
        private readonly Dictionary<Type, Type> _mediatorTypes = new Dictionary<Type, Type>();

        public MediatorMap Map<TView, TMediator>() where TView : MediatorView where TMediator : Mediator<TView>, new()
        {
            _mediatorTypes[typeof(TView)] = typeof(TMediator);
            return this;
        }

        public Type GetMediatorType(Type viewType)
        {
            Type mediatorType;
            if (!_mediatorTypes.TryGetValue(viewType, out mediatorType))
            {
                throw new ArgumentException("No mediator mapped for view " + viewType.FullName);
            }
            return mediatorType;
        }
    }
}
