/*
 * Opens the no-internet popup and hands it the injected failed backend request as its payload.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.View;
using Assets.Sources.Model;

namespace Alsanor.RoadToGlory.Commands
{
    public class ShowNoInternetPopup : Command
    {
        [Inject]
        public FailedBackendRequest FailedBackendRequest { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        public override void Execute()
        {
            // The failed request goes to the popup as its payload.
            ViewManager.OpenView(ViewType.no_internet_popup, FailedBackendRequest);
        }
    }
}
