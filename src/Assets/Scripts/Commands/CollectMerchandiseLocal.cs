/*
 * Credits the injected merchandise sales to the coin balance and persists the game state. If the
 * active task is the merchandise-collection task, it also completes that task, keeping the command
 * alive until completion calls back.
 */
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.LocalStorage;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Commands
{
    public class CollectMerchandiseLocal : strange.extensions.command.impl.Command
    {
        [Inject]
        public int MerchandiseSales
        {
            get;
            set;
        }


        [Inject]
        public ITaskManager TaskManager
        {
            get;
            set;
        }


        [Inject]
        public IEconomyModel EconomyModel
        {
            get;
            set;
        }


        [Inject]
        public ILocalStorage Storage
        {
            get;
            set;
        }


        [Inject]
        public IViewManager ViewManager
        {
            get;
            set;
        }


        [Inject]
        public CompleteActiveTaskSignal CompleteActiveTaskSignal
        {
            get;
            set;
        }

        
        public override void Execute()
        {
            EconomyModel.coins += MerchandiseSales;
            // Persists before the task check, so the coins are saved whether or not a task
            // completion follows.
            Storage.PersistGamestate();

            if (TaskManager.GetActiveTask().Type == TaskType.task_collect_merchandising)
            {
                // Retain stops the command from finishing when Execute returns; passing Release as
                // the completion callback ends it once the task is done.
                Retain();
                CompleteActiveTaskSignal.Dispatch(Release);
            }
        }
    }
}
