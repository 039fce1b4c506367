// Stands in for StrangeIoC's context extension (strange.extensions.context) and the mediation and implicit-bind namespaces the game imports.
using System;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace strange.extensions.context.api
{
    public interface IContext
    {
        IContext Start();
    }
}

namespace strange.extensions.context.impl
{
    public class Context : IContext
    {
        public Context(object view)
        {
            contextView = view;
            addCoreComponents();
            Start();
        }

        public object contextView { get; set; }

        protected virtual void addCoreComponents()
        {
        }

        protected virtual void instantiateCoreComponents()
        {
        }

        protected virtual void mapBindings()
        {
        }

        protected virtual void postBindings()
        {
        }

        public virtual IContext Start()
        {
            instantiateCoreComponents();
            mapBindings();
            postBindings();
            Launch();
            return this;
        }

        public virtual void Launch()
        {
        }
    }

    public class CrossContext : Context
    {
        public CrossContext(object view) : base(view)
        {
        }

        public IInjectionBinder injectionBinder { get; set; }

        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            injectionBinder = injectionBinder ?? new InjectionBinder();
        }
    }
}

namespace strange.extensions.mediation.api
{
    public interface IView
    {
    }
}

namespace strange.extensions.mediation.impl
{
    public abstract class Mediator
    {
    }
}

namespace strange.extensions.implicitBind
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ImplementsAttribute : Attribute
    {
    }
}
