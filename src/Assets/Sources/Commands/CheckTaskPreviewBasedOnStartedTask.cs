/*
 * Opens the intro preview for the active task against the first view in the view manager's
 * history. It does this only when a task is active, the task has an intro description, and the
 * preview has not been shown yet.
 */
using System;
using System.Linq;
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Ftue;
using Assets.Sources.UI.FTUE;

namespace Alsanor.RoadToGlory.Commands
{
    public class CheckTaskPreviewBasedOnStartedTask : Command
    {
        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public ITaskPreviewUtil TaskPreviewUtil { get; set; }

        public override void Execute()
        {
            var task = TaskManager.GetActiveTask();
            if (task == null)
                return;

            if(!task.HasIntroDescription())
                return;

            if(TaskManager.HasAlreadyShown(task.Type))
                return;

            // First() throws if the view history is empty.
            var viewType = ViewManager.GetHistory().First();
            TaskPreviewUtil.Open(viewType, task.Type);
        }
    }
}
