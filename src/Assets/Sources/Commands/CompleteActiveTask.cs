/*
 * Resolves the active task and claims its rewards, then calls the injected callback. When the task
 * has an outro description, it first shows the FTUE collect modal and claims only after the modal
 * closes.
 */
using System;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.View;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands
{
    public class CompleteActiveTask : Command
    {
        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public Action Callback { get; set; }

        public override void Execute()
        {
            TaskManager.ResolveActiveTask();

            // The task is read again after resolving, and its outro decides which path follows.
            var task = TaskManager.GetActiveTask();

            if (!task.HasOutroDescription())
            {
                // Without an outro everything finishes synchronously, so the command is never
                // retained.
                TaskManager.ClaimActiveTaskRewards();
                Callback();
                return;
            }

            // The command is retained while the modal is open. Rewards, the callback and Release
            // all wait for the modal to close.
            Retain();

            ViewManager.OpenView(ViewType.modal_ftue_collect, task, result => 
            {
                TaskManager.ClaimActiveTaskRewards();
                Callback();
                Release();
            });
        }
    }
}
