/*
 * Asks the mediator factory to create the mediator for the resource path "Task/TaskHeaderView".
 * The returned mediator is not stored anywhere.
 */
using Alsanor.RoadToGlory.Mediators;
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Ftue;

namespace Alsanor.RoadToGlory.Commands
{
    public class ShowTaskHeaderView : Command
    {
        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public IMediatorFactory MediatorFactory { get; set; }
        
        public override void Execute()
        {
            // The return value is discarded.
            MediatorFactory.GetMediatorForResourcePath("Task/TaskHeaderView");
        }
    }
}
