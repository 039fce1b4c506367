/*
 * A command that only asks the view manager to destroy all of its views.
 */
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
    public class DestroyViews : strange.extensions.command.impl.Command
    {
        [Inject]
        public IViewManager ViewManager
        {
            get;
            set;
        }


        public override void Execute()
        {
            ViewManager.DestroyAllViews();
        }
    }
}
