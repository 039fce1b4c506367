/*
 * Closes the task header view by asking the mediator factory for the mediator at resource path
 * Task/TaskHeaderView and calling Close on it.
 */
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.Commands
{
	public class RemoveTaskHeaderView : strange.extensions.command.impl.Command
	{
		[Inject]
		public ITaskManager TaskManager { get; set; }

		[Inject]
		public IMediatorFactory MediatorFactory { get; set; }

		public override void Execute()
		{
			var mediator = MediatorFactory.GetMediatorForResourcePath("Task/TaskHeaderView");
			mediator.Close ();
		}
	}
}
