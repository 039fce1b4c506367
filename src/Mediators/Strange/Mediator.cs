using System;
using UnityEngine;
using Alsanor.RoadToGlory;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.View;

namespace Alsanor.Strange.Mediators
{
    public abstract class Mediator<TView> : IMediator where TView : MediatorView
    {
        [Inject]
        public ILocalizationService localization { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public IContextView ContextView { get; set; }

        [Inject]
        public ChangeViewTypeInTopBar ChangeViewTypeInTopBar { get; set; }

        [Inject]
        public ViewRenderedSignal ViewRenderedSignal { get; set; }

        public TView view;
        protected object payload;
        protected bool ShouldOpenAfterRendering = true;

        private bool _isOpen;
        private bool _waitingForRender;
        private Action _onOpened;

        public ViewType viewType { get; set; }
        public bool viewDidLoad { get; private set; }

        public virtual MediatorType MediatorType
        {
            get { return MediatorType.Screen; }
        }

        public void Setup(IMediatableView mediatableView)
        {
            view = (TView)mediatableView;
            view.OnViewDidLoad += HandleViewDidLoad;
            view.OnViewRendered += HandleViewRendered;
            OnRegister();
            if (view.IsViewLoaded)
            {
                HandleViewDidLoad();
            }
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnViewDidLoad()
        {
        }

        public virtual void OnViewWillAppear()
        {
            UpdateLocalization();
        }

        public virtual void OnViewRendered()
        {
        }

        public virtual void OnViewOpened()
        {
        }

        public virtual void OnViewWillDisappear()
        {
        }

        public virtual void OnViewDidUnload()
        {
        }

        public virtual void UpdateLocalization()
        {
        }

        public virtual void OnBackButtonClicked()
        {
            ViewManager.CloseView(this, null, CloseType.Cancel);
        }

        public virtual void OnRemove()
        {
            if (view != null)
            {
                view.OnViewDidLoad -= HandleViewDidLoad;
                view.OnViewRendered -= HandleViewRendered;
            }
            OnViewDidUnload();
        }

        public virtual void Open(Action onComplete = null, object payload = null)
        {
            this.payload = payload;
            RectTransform root = GetRootTransform();
            root.gameObject.SetActive(false);
            root.SetParent(MediatorType == MediatorType.Popup ? ContextView.PopUpTransform : ContextView.rootTransform, false);
            root.SetAsLastSibling();
            _onOpened = onComplete;
            _waitingForRender = ShouldOpenAfterRendering;
            _isOpen = true;
            root.gameObject.SetActive(true);
            OnViewWillAppear();
            if (!_waitingForRender)
            {
                TransitionOpen();
            }
        }

        public virtual void Close(Action<object> callback = null, object closePayload = null)
        {
            if (!_isOpen)
            {
                callback?.Invoke(closePayload);
                return;
            }
            _isOpen = false;
            _waitingForRender = false;
            OnViewWillDisappear();
            GetTransitionProxy().CloseView(() =>
            {
                if (!_isOpen)
                {
                    view.gameObject.SetActive(false);
                }
                callback?.Invoke(closePayload);
            });
        }

        public virtual void ImmediateClose(Action<object> callback = null, object closePayload = null)
        {
            if (_isOpen)
            {
                _isOpen = false;
                _waitingForRender = false;
                OnViewWillDisappear();
                GetTransitionProxy().ImmediateClose();
                view.gameObject.SetActive(false);
            }
            callback?.Invoke(closePayload);
        }

        public RectTransform GetRootTransform()
        {
            return view.transform as RectTransform;
        }

        protected TransitionProxy GetTransitionProxy()
        {
            TransitionProxy proxy = view.GetComponent<TransitionProxy>();
            if (proxy == null)
            {
                if (view.GetComponent<Animator>() == null)
                {
                    view.gameObject.AddComponent<Animator>();
                }
                proxy = view.gameObject.AddComponent<TransitionProxy>();
            }
            return proxy;
        }

        protected void SetPayload(object newPayload)
        {
            payload = newPayload;
        }

        protected void DispatchViewTypeChange(ViewType type)
        {
            ChangeViewTypeInTopBar.Dispatch(type);
        }

        private void HandleViewDidLoad()
        {
            if (viewDidLoad)
            {
                return;
            }
            viewDidLoad = true;
            OnViewDidLoad();
        }

        private void HandleViewRendered()
        {
            OnViewRendered();
            ViewRenderedSignal.Dispatch(viewType);
            if (_waitingForRender)
            {
                _waitingForRender = false;
                TransitionOpen();
            }
        }

        private void TransitionOpen()
        {
            GetTransitionProxy().OpenView(() =>
            {
                // the loading indicator the navigation showed for this view while it loaded
                ContextView.LoadingIndicator.Hide(viewType);
                OnViewOpened();
                Action onOpened = _onOpened;
                _onOpened = null;
                onOpened?.Invoke();
            });
        }
    }
}
