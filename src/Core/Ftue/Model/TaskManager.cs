using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Ftue
{
    public class TaskManager : ITaskManager
    {
        private const string STORAGE_KEY = "ftue_task_progress";

        [Inject]
        public IBaconStorage Storage { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public CollectTaskRewardSignal CollectTaskRewardSignal { get; set; }

        [Inject]
        public StartedNewTaskSignal StartedNewTaskSignal { get; set; }

        [Inject]
        public UserFinishedFtueSignal UserFinishedFtueSignal { get; set; }

        public event Action OnTaskPresented;

        private List<Task> _tasks = new List<Task>();

        public void AddTasks(List<Task> tasks)
        {
            _tasks = tasks.OrderBy(t => t.TaskNumber).ToList();
            if (!UserController.IsFTUE())
            {
                _tasks.ForEach(t => t.Resolved = t.Claimed = t.Shown = true);
                return;
            }
            if (!Storage.Exists(STORAGE_KEY))
            {
                return;
            }
            foreach (var entry in Storage.LoadText(STORAGE_KEY).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = entry.Split('=');
                var task = _tasks.Find(t => t.Type.ToString() == parts[0]);
                if (task != null && parts.Length == 2)
                {
                    int flags = int.Parse(parts[1]);
                    task.Resolved = (flags & 1) != 0;
                    task.Claimed = (flags & 2) != 0;
                    task.Shown = (flags & 4) != 0;
                }
            }
        }

        public Task GetActiveTask()
        {
            return _tasks.Find(t => !t.Claimed);
        }

        public TaskType GetActiveTaskType()
        {
            var task = GetActiveTask();
            return task == null ? TaskType.None : task.Type;
        }

        public bool IsTaskActive(TaskType type)
        {
            var task = GetActiveTask();
            return task != null && task.Type == type;
        }

        public bool IsTaskResolved(TaskType type)
        {
            return !_tasks.Exists(t => t.Type == type && !t.Resolved);
        }

        public bool HasAlreadyShown(TaskType type)
        {
            var task = _tasks.Find(t => t.Type == type);
            return task != null && task.Shown;
        }

        public void MarkActiveTaskAsShown()
        {
            var task = GetActiveTask();
            if (task != null)
            {
                task.Shown = true;
                Changed();
            }
        }

        public void ResolveActiveTask()
        {
            var task = GetActiveTask();
            if (task != null)
            {
                task.Resolved = true;
                Changed();
            }
        }

        public void ClaimActiveTaskRewards()
        {
            var task = GetActiveTask();
            if (task == null)
            {
                return;
            }
            task.Resolved = task.Claimed = true;
            CollectTaskRewardSignal.Dispatch(task);
            Changed();
            if (GetActiveTask() != null)
            {
                StartedNewTaskSignal.Dispatch();
            }
            else
            {
                UserFinishedFtueSignal.Dispatch();
            }
        }

        public void ResolveAllTasks()
        {
            _tasks.ForEach(t => t.Resolved = t.Claimed = t.Shown = true);
            Changed();
        }

        public bool CompletedAllTasks()
        {
            return GetActiveTask() == null;
        }

        public bool HasFeatureLock(TaskLockType lockType)
        {
            return _tasks.Exists(t => !t.Resolved && t.FeatureLocks != null && t.FeatureLocks.Contains(lockType));
        }

        public int MatchesUntilFeatureUnlock(TaskLockType lockType)
        {
            int last = _tasks.FindLastIndex(t => !t.Resolved && t.FeatureLocks != null && t.FeatureLocks.Contains(lockType));
            return _tasks.Take(last + 1).Count(t => t.IsMatchTask && !t.Resolved);
        }

        public Task NextMatchTaskToPlay()
        {
            return _tasks.Find(t => t.IsMatchTask && !t.Resolved);
        }

        private void Changed()
        {
            var progress = _tasks.Select(t => t.Type + "=" + ((t.Resolved ? 1 : 0) | (t.Claimed ? 2 : 0) | (t.Shown ? 4 : 0)));
            Storage.SaveText(STORAGE_KEY, string.Join(",", progress), true);
            if (OnTaskPresented != null)
            {
                OnTaskPresented();
            }
        }
    }
}
