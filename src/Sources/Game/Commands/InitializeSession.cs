/*
 * Runs session setup by delegating to the injected session utility's Initialize method.
 */
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Commands
{
    public class InitializeSession : strange.extensions.command.impl.Command
    {
        [Inject]
        public ISessionUtil SessionUtil { get; set; }

        public override void Execute()
        {
            SessionUtil.Initialize();
        }
    }
}
