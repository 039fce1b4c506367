/*
 * Shows the FTUE preview modal for the active task and marks the task as shown. It does this only
 * when the task has an intro description and is not yet resolved.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Ftue;

namespace Alsanor.RoadToGlory.Commands
{
    public class ShowTaskPreview : Command
    {
        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public CompleteActiveTaskSignal CompleteActiveTaskSignal { get; set; }

        public override void Execute()
        {
            // The cast to Task throws if the active task is of another type.
            var task = (Task) TaskManager.GetActiveTask();

            if(task == null || !task.HasIntroDescription() || task.Resolved == true)
                return;

            Retain();

            // The task is marked as shown before the modal opens, so the preview checks elsewhere
            // skip it from now on.
            TaskManager.MarkActiveTaskAsShown();
            ViewManager.OpenView(ViewType.modal_ftue_preview, r => 
            {
                Release();
            });
        }
    }
}
