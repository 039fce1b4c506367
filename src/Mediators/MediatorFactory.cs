using System;
using strange.extensions.injector.api;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class MediatorFactory : IMediatorFactory
    {
        [Inject]
        public IInjectionBinder InjectionBinder { get; set; }

        [Inject]
        public IMediatorCache MediatorCache { get; set; }

        [Inject]
        public IViewCache ViewCache { get; set; }

        [Inject]
        public IResourcePathResolver ResourcePathResolver { get; set; }

        [Inject]
        public MediatorMap MediatorMap { get; set; }

        public IMediator GetMediator(IMediatableView view)
        {
            if (view == null)
            {
                return null;
            }
            IMediator mediator = MediatorCache.Get(view);
            if (mediator == null)
            {
                mediator = (IMediator)Activator.CreateInstance(MediatorMap.GetMediatorType(view.GetType()));
                InjectionBinder.injector.Inject(mediator);
                MediatorCache.Add(view, mediator);
                mediator.Setup(view);
            }
            return mediator;
        }

        public IMediator GetMediatorForViewType(ViewType viewType)
        {
            IMediator mediator = GetMediatorForPath(ResourcePathResolver.GetPathForScreen(viewType), viewType);
            mediator.viewType = viewType;
            return mediator;
        }

        public IMediator GetMediatorForResourcePath(string resourcePath)
        {
            return GetMediatorForPath(resourcePath, ViewType.none);
        }

        private IMediator GetMediatorForPath(string resourcePath, ViewType viewType)
        {
            var instance = ViewCache.GetViewInstance(resourcePath, viewType);
            return GetMediator(ViewCache.GetMediatableView(instance));
        }
    }
}
