/*
 * Clears and hides the loading indicator on the context view.
 */
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands
{
    public class ClearLoadingIndicator : Command
    {
        [Inject]
        public IContextView ContextView { get; set; }

        public override void Execute()
        {
            ContextView.LoadingIndicator.ClearAndHide();
        }
    }
}
