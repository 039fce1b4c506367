using System;
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Ftue
{
    public interface ITaskManager
    {
        event Action OnTaskPresented;

        void AddTasks(List<Task> tasks);

        Task GetActiveTask();

        TaskType GetActiveTaskType();

        bool IsTaskActive(TaskType type);

        bool IsTaskResolved(TaskType type);

        bool HasAlreadyShown(TaskType type);

        void MarkActiveTaskAsShown();

        void ResolveActiveTask();

        void ClaimActiveTaskRewards();

        void ResolveAllTasks();

        bool CompletedAllTasks();

        bool HasFeatureLock(TaskLockType lockType);

        int MatchesUntilFeatureUnlock(TaskLockType lockType);

        Task NextMatchTaskToPlay();
    }
}
