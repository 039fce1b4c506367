/*
 * Chooses one of three startup signals. When the user is in the FTUE, StartFtueSignal fires if no
 * user exists yet and ContinueFtueSignal fires if one does. Otherwise StartWithoutFtueSignal
 * fires, so each run dispatches exactly one signal.
 */
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Commands
{
	public class CheckFtueComplete : strange.extensions.command.impl.Command
	{
		[Inject]
		public IUserController UserController { get; set; }

		[Inject]
		public StartWithoutFtueSignal StartWithoutFtueSignal { get; set; }

		[Inject]
		public StartFtueSignal StartFtueSignal { get; set; }

		[Inject]
		public ContinueFtueSignal ContinueFtueSignal { get; set; }

		public override void Execute ()
		{
			if (UserController.IsFTUE ())
			{
				if (!UserController.DoesUserExist())
				{
					this.StartFtueSignal.Dispatch();
				}
				else
				{
					this.ContinueFtueSignal.Dispatch();
				}
			} else
			{
				this.StartWithoutFtueSignal.Dispatch ();
			}
        }
    }
}
