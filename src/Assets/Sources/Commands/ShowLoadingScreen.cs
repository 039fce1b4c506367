/*
 * Opens the loading screen and keeps the command retained until the loading screen signals that it
 * has been shown.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
    public class ShowLoadingScreen : Command
    {
        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public LoadingScreenShownSignal LoadingScreenShownSignal { get; set; }

        public override void Execute()
        {
            Retain();
            // The one-time listener is added before the view opens, so a signal dispatched while
            // the view is opening still releases the command.
            this.LoadingScreenShownSignal.AddOnce(Release);
            ViewManager.OpenView(ViewType.loading_screen);
        }
    }
}
