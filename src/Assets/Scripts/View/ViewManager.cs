/*
 * Coordinates opening and closing of views: open requests wait in a queue and are handled one at a
 * time, each finished open is pushed onto a history stack whose top is the current view, and close
 * requests that arrive while their view is still queued for opening are held until that open
 * completes. Top-level views reset the history when opened and bring up the dashboard when closed.
 * Interaction is disabled while an open or close runs and re-enabled when it completes, and opened
 * and closed signals are dispatched for listeners.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Util;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.View
{
    public class ViewManager : IViewManager
    {
        /// <summary>
        /// True from the moment a request is peeked until FinishProcessingOpenRequest, so nested or
        /// repeated calls to ProcessOpenRequest return without starting a second open.
        /// </summary>
        private bool _isProcessingOpenRequest;

        private readonly Stack<MediatorWithPayload> _mediatorHistory = new Stack<MediatorWithPayload>();
        /// <summary>
        /// The request being opened stays at the head until it finishes, so the duplicate checks in
        /// ExecuteOpenView and CloseView still see it.
        /// </summary>
        private readonly Queue<OpenRequest> _openRequests = new Queue<OpenRequest>();
        /// <summary>
        /// Each entry is matched to a finished open by view type, not by mediator instance.
        /// </summary>
        private readonly List<CloseRequest> _closeRequests = new List<CloseRequest>();

        /// <summary>
        /// Only these may be the first view; opening one clears the history, and closing one
        /// happens without animation and reopens the dashboard.
        /// </summary>
        private static readonly ViewType[] TopLevelMediators =
        {
            ViewType.dashboard,
            ViewType.matches,
            ViewType.squad_and_tactics,
            ViewType.card_training,
            ViewType.team_drills,
            ViewType.transfer_market,
            ViewType.club_management,
            ViewType.competitions,
            ViewType.loading_screen
        };

        [Inject]
        public IMediatorFactory MediatorFactory { get; set; }

        [Inject]
        public ClosedViewSignal ClosedViewSignal { get; set; }

        [Inject]
        public OpenedViewSignal OpenedViewSignal { get; set; }

        [Inject]
        public IContextView ContextView { get; set; }

        [Inject]
        public BackButtonClickedSignal BackButtonClickedSignal { get; set; }

        [Inject]
        public IViewCache ViewCache { get; set; }

        [Inject]
        public IBaconLogger BaconLogger { get; set; }

        [PostConstruct]
        public void PostConstruct()
        {
            BackButtonClickedSignal.AddListener(OnBackButtonClicked);
        }

        private void OnBackButtonClicked()
        {
            //don't react to back button if we are in the middle of loading
            if (ContextView.LoadingIndicator.IsVisible())
            {
                return;
            }

            //don't react to back button if input is disabled
            if (!ContextView.IsInteractionEnabled())
            {
                return;
            }

            //do not react to back button if no internet dialog is already opened.
            if (IsSameViewTypeAlreadyOpened(ViewType.no_internet_popup))
            {
                return;
            }

            // only react to phone_back if certain modals are not already visible
            if (IsSameViewTypeAlreadyOpened(ViewType.fatal_error))
            {
                return;
            }

            //If no navigation !!!
            if (ContextView.NavigationMediator == null)
            {
                return;
            }

            // The current mediator is looked up inside the callback, after the navigation has
            // finished closing, not at the moment the button was pressed.
            ContextView.NavigationMediator.CloseNavigation(() =>
            {
                IMediator currentMediator = GetOpenedMediator();
                if (currentMediator != null)
                {
                    currentMediator.OnBackButtonClicked();
                }
            });
        }

        public IEnumerable<ViewType> GetHistory()
        {
            // Stack enumeration runs from top to bottom, so the list starts with the current view;
            // ToList returns a snapshot.
            return _mediatorHistory.Select(x => x.Mediator.viewType).ToList();
        }

        public void OpenView(ViewType viewType)
        {
            ExecuteOpenView(viewType, null, null);
        }

        public void OpenView(ViewType viewType, object payload)
        {
            ExecuteOpenView(viewType, payload, null);
        }

        /// <summary>
        /// The callback is stored with the opened view and later receives the object the mediator
        /// reports when that view is closed through CloseView.
        /// </summary>
        public void OpenView(ViewType viewType, object payload, Action<object> callback)
        {
            ExecuteOpenView(viewType, payload, callback);
        }

        public void OpenView(ViewType viewType, Action<object> callback)
        {
            ExecuteOpenView(viewType, null, callback);
        }

        public void CloseView(IMediator mediator, object closePayload = null, CloseType closeType = CloseType.Ok)
        {
            if (_mediatorHistory.Count == 0)
            {
                //maybe the preloading went wrong and we still want to close it
                return;
            }

            // A pending open for the same type, including the one in progress, defers this close
            // until that open finishes.
            bool openRequestExists = _openRequests.Any(request => request.ViewType == mediator.viewType);
            if (!openRequestExists)
            {
                MediatorWithPayload openedMediatorWithPayload = GetOpenedMediatorWithPayload();
                IMediator openedMediator = openedMediatorWithPayload.Mediator;

                if (openedMediator != mediator)
                {
                    //do not close just-in-time generated modals that might be destroyed too late
                    return;
                }

                ContextView.DisableInteraction();
                // Popping before the close starts makes the previous view the opened one while the
                // closing view animates out.
                _mediatorHistory.Pop();
                // Interaction stays disabled until OnCloseComplete re-enables it.
                ExecuteCloseOnMediator(openedMediator, closePayload, o => OnCloseComplete(o, openedMediatorWithPayload, openedMediator), closeType);
            }
            else
            {
                _closeRequests.Add(new CloseRequest(mediator, closePayload, closeType));
            }
        }

        public void DestroyAllViews()
        {
            // Closes every view in history without animation; unlike CloseView, no closed signals
            // are sent and no close callbacks run.
            foreach (MediatorWithPayload mediatorWithPayload in _mediatorHistory)
            {
                mediatorWithPayload.Mediator.ImmediateClose();
            }
            _mediatorHistory.Clear();
            ViewCache.PurgeCache();
        }

        public IMediator GetOpenedMediator()
        {
            // Returns null instead of letting Peek throw on an empty stack.
            return _mediatorHistory.Count == 0 ? null : GetOpenedMediatorWithPayload().Mediator;
        }

        private void ExecuteOpenView(ViewType viewType, object payload, Action<object> callback)
        {
            // With an empty history, a non-top view is accepted only when a top view is already
            // queued ahead of it. For example, settings on its own is dropped with a warning, but
            // settings requested after a queued dashboard waits behind it.
            if (_mediatorHistory.Count == 0 && !IsTopView(viewType) && !_openRequests.Any(x => IsTopView(x.ViewType)))
            {
                //only top views can be added as first view
                BaconLogger.LogWarning("Only top views can be added as first view:" + viewType);
                return;
            }

            // A second request for a type that is already queued is dropped, along with its
            // payload and callback.
            bool openRequestExists = _openRequests.Any(request => request.ViewType == viewType);
            if (openRequestExists)
            {
                return;
            }

            _openRequests.Enqueue(new OpenRequest(viewType, payload, callback));

            // Processing starts at once unless another open is running; otherwise this request
            // waits until FinishProcessingOpenRequest picks it up.
            ProcessOpenRequest(_openRequests);
        }

        private void ProcessOpenRequest(Queue<OpenRequest> openRequests)
        {
            if (openRequests.Count == 0)
            {
                return;
            }
            if (_isProcessingOpenRequest)
            {
                return;
            }
            _isProcessingOpenRequest = true;

            OpenRequest openRequest = openRequests.Peek();

            // Disabled before the open so no input reaches the views while the request is handled;
            // OnOpenComplete or the branch below re-enables it.
            ContextView.DisableInteraction();

            // Reopening the current view creates no mediator and leaves the history unchanged;
            // only the opened signal is sent, with the new payload.
            if (IsSameViewTypeAlreadyOpened(openRequest.ViewType))
            {
                IMediator openedMediator = GetOpenedMediator();
                ContextView.LoadingIndicator.Hide(openRequest.ViewType);
                ContextView.EnableInteraction();
                DispatchOpenedViewSignal(openedMediator.viewType, openRequest.Payload);
                FinishProcessingOpenRequest(openedMediator);
            }
            else
            {
                IMediator mediator = MediatorFactory.GetMediatorForViewType(openRequest.ViewType);
                // The request stays queued and the processing flag stays set until Open invokes
                // this completion callback.
                mediator.Open(() => OnOpenComplete(openRequest, mediator), openRequest.Payload);
            }
        }

        private void OnOpenComplete(OpenRequest openRequest, IMediator mediator)
        {
            // The history is cleared before the push, so once a top view has opened it is the only
            // entry.
            CloseAllViewsIfOpeningTopView(openRequest.ViewType);
            _mediatorHistory.Push(new MediatorWithPayload(mediator, openRequest.Payload, openRequest.Callback));

            ContextView.EnableInteraction();
            DispatchOpenedViewSignal(mediator.viewType, openRequest.Payload);

            FinishProcessingOpenRequest(mediator);
        }

        private void DispatchOpenedViewSignal(ViewType viewType, object payload)
        {
            OpenedViewSignal.Dispatch(ViewOpenSignalPayload.Create(viewType, payload));
        }

        /// <summary>
        /// Dequeue and clearing the flag must come first: otherwise CloseView would defer this
        /// view's close again, and ProcessOpenRequest would return at once.
        /// </summary>
        private void FinishProcessingOpenRequest(IMediator mediator)
        {
            _openRequests.Dequeue();
            _isProcessingOpenRequest = false;

            // A deferred close for this view runs before the next queued open starts.
            ProcessCloseRequest(mediator.viewType, _closeRequests);
            ProcessOpenRequest(_openRequests);
        }

        private void ProcessCloseRequest(ViewType viewType, List<CloseRequest> closeRequests)
        {
            // Only the first matching request is handled for each finished open.
            CloseRequest closeRequest = closeRequests.Find(request => request.Mediator.viewType == viewType);
            if (closeRequest != null)
            {
                CloseView(closeRequest.Mediator, closeRequest.Payload, closeRequest.CloseType);
                closeRequests.Remove(closeRequest);
            }
        }

        private void OnCloseComplete(object o, MediatorWithPayload openedMediatorWithPayload, IMediator openedMediator)
        {
            ContextView.EnableInteraction();

            // handle default back view
            if (IsTopView(openedMediator.viewType))
            {
                // The history is empty here, because opening the top view cleared everything below
                // it, so the dashboard is accepted as the first view, even when the dashboard
                // itself was just closed.
                OpenView(ViewType.dashboard);
            }

            if (openedMediatorWithPayload.CloseCallback != null)
            {
                // Runs after interaction is re-enabled and after any dashboard open has been
                // queued.
                openedMediatorWithPayload.CloseCallback(o);
            }
        }

        private bool IsSameViewTypeAlreadyOpened(ViewType viewType)
        {
            IMediator mediator = GetOpenedMediator();

            // Only the current view counts; the same type deeper in the history does not.
            return mediator != null && mediator.viewType == viewType;
        }

        private void CloseAllViewsIfOpeningTopView(ViewType viewType)
        {
            if (!IsTopView(viewType))
            {
                return;
            }

            foreach (MediatorWithPayload mediatorWithPayload in _mediatorHistory)
            {
                // Entries of the opening type are not given ImmediateClose but are still removed
                // from the history.
                if (mediatorWithPayload.Mediator.viewType != viewType)
                {
                    mediatorWithPayload.Mediator.ImmediateClose();   
                }
            }
            
            _mediatorHistory.Clear();
        }

        private MediatorWithPayload GetOpenedMediatorWithPayload()
        {
            return _mediatorHistory.Peek();
        }

        private void ExecuteCloseOnMediator(IMediator mediator, object closePayload, Action<object> callback = null, CloseType closeType = CloseType.Cancel)
        {
            // Top views close without animation, while the others go through the mediator's
            // animated Close.
            if (IsTopView(mediator.viewType))
            {
                mediator.ImmediateClose(callback, closePayload);
            }
            else
            {
                mediator.Close(callback, closePayload);
            }

            // The closed signal is dispatched right after the close starts, before any animation
            // completes.
            ClosedViewSignal.Dispatch(ViewCloseSignalPayload.Create(mediator.viewType, closePayload, closeType));
        }

        private static bool IsTopView(ViewType viewType)
        {
            return TopLevelMediators.Contains(viewType);
        }

        #region Internal Classes for MediatorStack

        /// <summary>
        /// The callback kept here comes from the OpenView call and runs when this entry's view is
        /// closed.
        /// </summary>
        internal class MediatorWithPayload
        {
            public MediatorWithPayload(IMediator mediator, object payload, Action<object> closeCallback)
            {
                Mediator = mediator;
                Payload = payload;
                CloseCallback = closeCallback;
            }

            internal IMediator Mediator { get; set; }
            internal object Payload { get; set; }
            internal Action<object> CloseCallback { get; set; }
        }

        /// <summary>
        /// Waits in the queue until it is processed; its callback becomes the close callback of the
        /// opened entry.
        /// </summary>
        internal class OpenRequest
        {
            public OpenRequest(ViewType viewType, object payload, Action<object> callback)
            {
                ViewType = viewType;
                Payload = payload;
                Callback = callback;
            }

            internal ViewType ViewType { get; set; }
            internal object Payload { get; set; }
            internal Action<object> Callback { get; set; }
        }

        /// <summary>
        /// Held in _closeRequests while an open for the mediator's view type is still pending.
        /// </summary>
        internal class CloseRequest
        {
            public CloseRequest(IMediator mediator, object payload, CloseType closeType)
            {
                Mediator = mediator;
                Payload = payload;
                CloseType = closeType;
            }

            internal IMediator Mediator { get; set; }
            internal object Payload { get; set; }
            internal CloseType CloseType { get; set; }
        }

        #endregion
    }
}
