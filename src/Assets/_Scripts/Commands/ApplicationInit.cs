/*
 * Acts as the Unity entry object: on Awake it configures the runtime, creates the
 * ApplicationContext with itself as view, and then reaches services through the InjectionBinder
 * that the context assigns back to it. It also exposes the canvas transforms and loading indicator
 * that hold the app's views. It gates input by toggling the graphic raycasters on four canvases
 * and forwards the back key as a signal. It also relays pause and resume to the lifecycle service
 * and usage statistics.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.implicitBind;
using strange.extensions.injector.api;
using System;
using System.Net;
using System.Runtime.CompilerServices;
using Assets.Sources.UI.LoadingIndicator;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Model;
using Alsanor.RoadToGlory.Service;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using Alsanor.Services.ErrorAnalytics;
using Alsanor.Strange.Mediators;

[assembly: InternalsVisibleTo("Assets.Tests.GameStateLogic")]
namespace Alsanor.RoadToGlory
{
    public partial class ApplicationInit : MonoBehaviour, IMediatableView, IContextView
    {
        /// <summary>
        /// Resolved lazily and cached; it stays null until the context has set InjectionBinder,
        /// which is why OnApplicationPause checks for null.
        /// </summary>
        public IApplicationLifecycle applicationLifeCycle
        {
            get
            {
                if (_applicationLifeCycle == null && InjectionBinder != null)
                {
                    _applicationLifeCycle = InjectionBinder.GetInstance<IApplicationLifecycle>();
                }
                return _applicationLifeCycle;
            }
        }
        
        public bool IsInitialized { get; set; }
        public bool IsNavigationCreated { get; set; }
        public IInjectionBinder InjectionBinder { get; set; }
        public RectTransform _headerTransform;
        public global::Assets.Sources.UI.LoadingIndicator.LoadingIndicator _loadingIndicator;
        public RectTransform _navigationTransform;
        public RectTransform _popUpTransform;
        public RectTransform _rootTransform;
        public RectTransform _notificationTransform;

        public RectTransform rootTransform { get { return _rootTransform; } }

        public RectTransform NotificationTransform{
            get
            {
                return _notificationTransform;
            }
        }

        public global::Assets.Sources.UI.LoadingIndicator.LoadingIndicator LoadingIndicator{
            get{
                return _loadingIndicator;
            }
        }

        public NavigationMediator NavigationMediator { get; set; }

        public void EnableInteraction(){
            SetInteractible(true);
        }

        public void DisableInteraction(){
            SetInteractible(false);
        }

        public bool IsInteractionEnabled(){
            return _isInterationEnabled;
        }

        /// <summary>
        /// All four transforms must carry a GraphicRaycaster, otherwise GetComponent returns null
        /// and this throws. Turning the raycasters off blocks taps on all four canvases, and the
        /// flag also suppresses the back key in Update.
        /// </summary>
        void SetInteractible(bool isInteractible){
            _isInterationEnabled = isInteractible;
            rootTransform.GetComponent<GraphicRaycaster>().enabled = isInteractible;
            PopUpTransform.GetComponent<GraphicRaycaster>().enabled = isInteractible;
            HeaderTransform.GetComponent<GraphicRaycaster>().enabled = isInteractible;
            NavigationTransform.GetComponent<GraphicRaycaster>().enabled = isInteractible;
        }

        #region IMediatableView implementations
        public RectTransform NavigationTransform
        {
            get
            {
                return _navigationTransform;
            }
        }

        public RectTransform HeaderTransform
        {
            get
            {
                return _headerTransform;
            }
        }

        public RectTransform PopUpTransform
        {
            get 
            {
                return _popUpTransform; 
            }
        }
        #endregion

        public event Action OnViewDidLoad
        {
            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // cannot lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _onViewDidLoad += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _onViewDidLoad -= value;
            }
        }

        public event Action OnViewRendered
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _onViewRendered += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _onViewRendered -= value;
            }
        }

        [SerializeField]
        private TextMeshProUGUI buildLabel;

        private IApplicationContext context;
        private IApplicationLifecycle _applicationLifeCycle;
        private bool _isInterationEnabled;

        private void Awake ()
        {
            // Set at the very start of Awake so the variable is already in the process environment
            // before any of the setup below runs.
            Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            
            SetupCharles();
            InitializeErrorAnalytics("YOUR_ERROR_ANALYTICS_ID");
            Application.targetFrameRate = 30;
            Input.multiTouchEnabled = false;

            Initialize();
        }

        public void Update(){
            // _isInterationEnabled starts false, so the back key does nothing until
            // EnableInteraction is called.
            if (Input.GetKeyDown (KeyCode.Escape) && _isInterationEnabled) {
                InjectionBinder.GetInstance<BackButtonClickedSignal>().Dispatch();
            }
        }

        private void Initialize(){
            // Constructing the context sets InjectionBinder on this view, and every following line
            // depends on it.
            context = new ApplicationContext(this);
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            // Order matters: applicationLifeCycle would still be null if it were read before the
            // context existed.
            applicationLifeCycle.OnApplicationStart();
            SetupCheatListener();

            var usageStatistics = InjectionBinder.GetInstance<IUsageStatistics>();
            usageStatistics.GameStart();
        }

        private void InitializeErrorAnalytics(string sbsId)
        {
            ErrorAnalytics.Init(sbsId, 50, true);
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            // Pause events can arrive before Initialize has wired the services or before
            // IsInitialized is set; both cases are ignored.
            if (applicationLifeCycle == null || !IsInitialized) {
                return;
            }

            // Each resume records a new game start, the same call that Initialize makes on launch.
            if (!pauseStatus)
            {
                var usageStatistics = InjectionBinder.GetInstance<IUsageStatistics>();
                usageStatistics.GameStart();
            }
            applicationLifeCycle.OnApplicationPause(pauseStatus);
        }

        private void SetupCharles()
        {
            // The proxy is installed only when this preference key exists; otherwise the default
            // web proxy is left as it is.
            if (PlayerPrefs.HasKey("USE_CHARLES_GLOBAL"))
            {
                WebRequest.DefaultWebProxy = CharlesProxyUtil.CreateProxy();
            }
        }

        private void SetupCheatListener()
        {
        }

        private void OnCheat(){
            var viewManager = InjectionBinder.GetInstance<IViewManager>();
            viewManager.OpenView(ViewType.cheat);
        }

        private event Action _onViewDidLoad;
        private event Action _onViewRendered;
    }
}
