/*
 * Chooses which funnel observer is live for the current tutorial task and swaps it whenever a new
 * task starts. StartTracking builds one observer per task type up front, subscribes to
 * StartedNewTaskSignal and activates the observer for the active task. Activation injects the
 * stored instance, which runs its PostConstruct and attaches its listeners; deactivation calls
 * Destroy and then uninjects it. A separate view-blocker observer is created at start and stays
 * alive until StopTracking.
 */
using System.Collections.Generic;
using strange.extensions.injector.api;
using UnityEngine;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Tracking.Funnel.TaskObservers;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Tracking.Funnel
{
    public class FunnelTracker : IFunnelTracker
    {
        [Inject]
        public ITaskManager TaskManager { get; set; }
        
        [Inject]
        public IInjectionHelper InjectionHelper { get; set; }
        
        [Inject]
        public IInjectionBinder InjectionBinder { get; set; }

        [Inject]
        public StartedNewTaskSignal StartedNewTaskSignal { get; set; }
        
        private BaseFunnelTrackingObserver _currentFunnelObserver;
        private BaseFunnelTrackingObserver _viewBlockerObserver;

        /// <summary>
        /// Keyed by task type, with each of the three win-match tasks getting its own
        /// MatchTasksTrackingObserver. Instances are created once and reused each time their task
        /// becomes active.
        /// </summary>
        private Dictionary<TaskType, BaseFunnelTrackingObserver> _taskObservers = new Dictionary<TaskType, BaseFunnelTrackingObserver>();

        public void StartTracking()
        {
            CreateObservers();
            AddListeners();
            UpdateCurrentObserver();
        }

        /// <summary>
        /// Destroys the current observer and the view blocker, then stops reacting to newly started
        /// tasks.
        /// </summary>
        public void StopTracking()
        {
            DestroyObserver(_currentFunnelObserver);
            DestroyObserver(_viewBlockerObserver);
            RemoveListeners();
        }

        private void AddListeners()
        {
            StartedNewTaskSignal.AddListener(OnStartedNewTaskCallback);
        }

        private void RemoveListeners()
        {
            StartedNewTaskSignal.RemoveListener(OnStartedNewTaskCallback);
        }
        
        private void CreateObservers()
        {
            AddObserver(TaskType.task_submit_team_name, new EnterTeamNameTrackingObserver());
            
            AddObserver(TaskType.task_win_match_1, new MatchTasksTrackingObserver());
            AddObserver(TaskType.task_buy_player, new BuyPlayerTrackingObserver());
            AddObserver(TaskType.task_sub_purchased_player, new SubstitutePlayerTrackingObserver());
            AddObserver(TaskType.task_select_tactic, new SelectTacticTrackingObserver());
            AddObserver(TaskType.task_win_match_2, new MatchTasksTrackingObserver());
            AddObserver(TaskType.task_start_drill, new TrainingTrackingObserver());
            AddObserver(TaskType.task_card_training, new TrainingTrackingObserver());
            AddObserver(TaskType.task_win_match_3, new MatchTasksTrackingObserver());

            // view blocker observer
            _viewBlockerObserver = InjectionHelper.CreateNewAndInject<ViewBlockerTrackingObserver>();
        }

        private void AddObserver(TaskType taskType, BaseFunnelTrackingObserver observer)
        {
            _taskObservers[taskType] = observer;
        }

        private void OnStartedNewTaskCallback()
        {
            UpdateCurrentObserver();
        }

        /// <summary>
        /// The previous observer is destroyed first, so its listeners are removed before another
        /// one is injected. TaskType.None leaves no observer. A task without an entry logs a
        /// warning and also leaves none, because TryGetValue sets obs to null.
        /// </summary>
        private void UpdateCurrentObserver()
        {
            // destroy old observer
            DestroyObserver(_currentFunnelObserver);

            TaskType taskType = TaskManager.GetActiveTaskType();
            if (taskType == TaskType.None)
            {
                _currentFunnelObserver = null;
                return;
            }
            
            BaseFunnelTrackingObserver obs;
            _taskObservers.TryGetValue(taskType, out obs);
            _currentFunnelObserver = obs;
            if (obs != null)
            {
                InjectionBinder.injector.Inject(obs);
            }
            else
            {
                Debug.LogWarning("No funnel tracking observer for task: " + taskType);
            }
        }

        /// <summary>
        /// A null observer is ignored, so callers need not check whether any observer is active.
        /// </summary>
        private void DestroyObserver(BaseFunnelTrackingObserver observer)
        {
            if (observer == null)
                return;
            
            observer.Destroy();
            InjectionBinder.injector.Uninject(observer);
        }
    }
}
