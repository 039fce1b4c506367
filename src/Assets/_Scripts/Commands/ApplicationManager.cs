/*
 * Defines the app's lifecycle service, which turns pause and resume events into background signals
 * unless the app has left for another activity it started itself. NotifyActivitySwitch arms a flag
 * and an optional callback. While the flag is armed, pause events are only logged, and the next
 * resume clears the flag and runs the callback instead of dispatching a signal.
 */
using System;
using strange.extensions.injector.api;
using strange.extensions.implicitBind;
using UnityEngine;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;


namespace Alsanor.RoadToGlory
{
    public interface IApplicationLifecycle {
        void OnApplicationStart();
        void OnApplicationPause(bool isPaused);
        void NotifyActivitySwitch(System.Action callback=null);
    }

    public class ApplicationLifecycle : IApplicationLifecycle
    {
        [Inject] public EnterBackgroundSignal EnterBackgroundSignal { get; set; }
        [Inject] public ExitBackgroundSignal ExitBackgroundSignal { get; set; }
        [Inject] public ITimeUtil TimeUtil { get; set; }
        [Inject] public Service.IHelpshiftService HelpshiftService { get; set; }
        [Inject] public IBreadcrumbHelper BreadcrumbHelper { get; set; }
        [Inject] public IBaconLogger BaconLogger { get; set; }

        private System.Action _onReturnFromActivity;
        /// <summary>
        /// True between NotifyActivitySwitch and the next resume; in that window both background
        /// signals are suppressed.
        /// </summary>
        private bool _isInOtherActivity;

        public void OnApplicationStart ()
        {
            Services.ErrorAnalytics.ErrorAnalytics.NotifyStart ();
        }

        public void OnApplicationPause(bool isPaused)
        {
            BreadcrumbHelper.AddBreadcrumb("OnApplicationPause: " + isPaused + " other internal activity: " + _isInOtherActivity);
            
            // Example: NotifyActivitySwitch(cb), then pause(true) only logs, then pause(false)
            // clears the flag and runs cb once; neither signal fires.
            if (_isInOtherActivity)
            {
                if (!isPaused)
                {
                    _isInOtherActivity = false;
                    if (_onReturnFromActivity != null)
                    {
                        _onReturnFromActivity();
                        _onReturnFromActivity = null;
                    }
                }
                return;
            }

            if (isPaused)
            {
                EnterBackgroundSignal.Dispatch();
            }
            else
            {
                ExitBackgroundSignal.Dispatch();
            }
        }

        public void NotifyActivitySwitch(System.Action callback=null)
        {
            // A second call before the app returns is rejected, so its callback is dropped and the
            // first one is kept.
            if (_isInOtherActivity)
            {
                BaconLogger.LogWarning("Already notified activity switch and didn't return since");
                return;
            }

            // A null callback leaves nothing to invoke; the null check on resume covers that case.
            _onReturnFromActivity += callback;
            _isInOtherActivity = true;
        }
    }
    
}
