/*
 * Tells the user controller to complete the FTUE.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Commands
{
    public class CompleteFTUE : Command
    {
        [Inject]
        public IUserController UserController { get; set; }

        public override void Execute()
        {
            UserController.CompleteFTUE();
        }
    }
}
