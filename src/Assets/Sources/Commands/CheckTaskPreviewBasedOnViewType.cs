/*
 * Opens the intro preview for the active task against the injected view type. It applies the same
 * checks: an active task, an intro description, and a preview not yet shown.
 */
using System;
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Ftue;
using Assets.Sources.UI.FTUE;

namespace Alsanor.RoadToGlory.Commands
{
    public class CheckTaskPreviewBasedOnViewType : Command
    {
        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public ViewType ViewType { get; set; }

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

            // The preview is tied to the view type passed in, not to the view history.
            TaskPreviewUtil.Open(ViewType,task.Type);
        }
    }
}
