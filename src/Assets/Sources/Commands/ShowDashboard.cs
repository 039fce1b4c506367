/*
 * Opens the dashboard view.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
    public class ShowDashboard : Command
    {
        [Inject]
        public IViewManager ViewManager { get; set; }

        public override void Execute()
        {
            ViewManager.OpenView(ViewType.dashboard);
        }
    }
}
