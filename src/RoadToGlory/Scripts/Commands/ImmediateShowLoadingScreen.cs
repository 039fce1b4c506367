/*
 * Opens the loading screen view through the view manager as soon as the command executes.
 */
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
    public class ImmediateShowLoadingScreen : strange.extensions.command.impl.Command
    {
        [Inject]
        public IViewManager ViewManager { get; set; }

        public override void Execute()
        {
            ViewManager.OpenView(ViewType.loading_screen);
        }
    }
}
