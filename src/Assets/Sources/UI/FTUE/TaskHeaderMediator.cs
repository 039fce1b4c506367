using System;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.UI;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    // Made by ShowTaskHeaderView through MediatorFactory (no ViewManager): it shows itself in the header when made and hides when RemoveTaskHeaderView closes it.
    public class TaskHeaderMediator : Mediator<TaskHeaderView>
    {
        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public StartedNewTaskSignal StartedNewTaskSignal { get; set; }

        public override void OnRegister()
        {
            var root = GetRootTransform();
            root.SetParent(ContextView.HeaderTransform, false);
            root.SetAsLastSibling();
            root.gameObject.SetActive(true);
            StartedNewTaskSignal.AddListener(UpdateTask);
            UpdateTask();
        }

        public override void OnRemove()
        {
            StartedNewTaskSignal.RemoveListener(UpdateTask);
            base.OnRemove();
        }

        public override void Close(Action<object> callback = null, object closePayload = null)
        {
            StartedNewTaskSignal.RemoveListener(UpdateTask);
            view.gameObject.SetActive(false);
            callback?.Invoke(closePayload);
        }

        private void UpdateTask()
        {
            var task = TaskManager.GetActiveTask();
            view.TitleLabel.text = localization.GetText("task_header_title");
            view.DescriptionLabel.text = task == null ? string.Empty : localization.GetText(task.Description);
        }
    }
}
