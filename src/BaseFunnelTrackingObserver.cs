/*
 * Base for tutorial-task funnel observers: it forwards view open and close signals to overridable
 * hooks and offers helpers that send events through TrackingService.TrackFunnel. PostConstruct
 * subscribes to both view signals and then runs the subclass's OnPostConstruct. Destroy removes
 * the same listeners and then runs OnDestroy, so subclasses add and remove their own signal
 * listeners in those two hooks. TrackIfTrue and TrackIfFalse route through Track, which drops
 * calls that have no event name.
 */
using System.Linq;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Tracking.Funnel
{
    public abstract class BaseFunnelTrackingObserver
    {
        [Inject]
        public ITrackingService TrackingService { get; set; }
        
        [Inject]
        public ITaskManager TaskManager { get; set; }
        
        [Inject]
        public OpenedViewSignal OpenedViewSignal { get; set; }
        
        [Inject]
        public ClosedViewSignal ClosedViewSignal { get; set; }
        
        [Inject]
        public IViewManager ViewManager { get; set; }

        /// <summary>
        /// Runs after injection, so the injected signals are already set when the listeners are
        /// added.
        /// </summary>
        [PostConstruct]
        public void PostConstruct()
        {
            OpenedViewSignal.AddListener(OnOpenedView);
            ClosedViewSignal.AddListener(OnClosedView);
            OnPostConstruct();
        }
        
        public void Destroy()
        {
            OpenedViewSignal.RemoveListener(OnOpenedView);
            ClosedViewSignal.RemoveListener(OnClosedView);
            OnDestroy();
        }

        protected virtual void OnViewShowed(ViewType viewType, object payload) { }
        
        protected virtual void OnViewClosed(ViewType viewType, object payload, CloseType closeType) { }
        
        protected virtual void OnPostConstruct() { }

        protected virtual void OnDestroy() { }

        /// <summary>
        /// True when viewType appears anywhere in the view manager's history, not only when it is
        /// the topmost view.
        /// </summary>
        protected bool ViewIsActive(ViewType viewType)
        {
            return ViewManager.GetHistory().Contains(viewType);
        }

        private void OnOpenedView(ViewOpenSignalPayload viewSignalPayload)
        {
            OnViewShowed(viewSignalPayload.ViewType, viewSignalPayload.Payload);
        }
        
        private void OnClosedView(ViewCloseSignalPayload viewSignalPayload)
        {
            OnViewClosed(viewSignalPayload.ViewType, viewSignalPayload.Payload, viewSignalPayload.CloseType);
        }

        /// <summary>
        /// An empty or null name sends nothing. A call with no extra arguments produces an empty
        /// params array, and that array is passed on as null instead.
        /// </summary>
        protected void Track(string name, params object[] args)
        {
            if (string.IsNullOrEmpty(name)) return;
            
            TrackingService.TrackFunnel(name, args.IsNullOrEmptyCollection() ? null : args);
        }

        protected void TrackIfTrue(bool condition, string name, params object[] args)
        {
            if (condition)
            {
                Track(name, args);
            }
        }

        protected void TrackIfFalse(bool condition, string name, params object[] args)
        {
            if (!condition)
            {
                Track(name, args);
            }
        }
    }
}
