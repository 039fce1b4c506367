/*
 * Hires the premium-market player whose ID matches the injected player. It charges the player's
 * token price unless the buy-player task is active, adds the market's player data to the user
 * team, calls the optional success handler and persists the game state. When the buy-player task
 * is the active task, it then dispatches task completion.
 */
using System;
using System.Linq;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.LocalStorage;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
    public class HirePremiumPlayerLocal : strange.extensions.command.impl.Command
    {
        [Inject]
        public TeamPlayerData PlayerToHire
        {
            get;
            set;
        }


        [Inject]
        public Action SuccessHandler
        {
            get;
            set;
        }


        [Inject]
        public IEconomyModel Economy
        {
            get;
            set;
        }


        [Inject]
        public IUserTeam UserTeam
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
        public IPremiumTransferMarket PremiumTransferMarket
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
            var marketPlayer = PremiumTransferMarket.Players.FirstOrDefault(p => p.PlayerData.ID == PlayerToHire.ID);
            // While the buy-player task is active, the hire is free, and no tokens are deducted.
            var isHireFromTraining = TaskManager.IsTaskActive(TaskType.task_buy_player);
            if (!isHireFromTraining)
            {
                Economy.token -= marketPlayer.PriceInTokens;
            }
            // Adds the market entry's PlayerData, not the injected PlayerToHire object, even
            // though the two are matched by ID.
            UserTeam.Players.Add(marketPlayer.PlayerData);
            DispatchSuccess();
            // The game state is saved after the team change and the success callback, and before
            // the task completes.
            Storage.PersistGamestate();
            
            
            if (TaskManager.GetActiveTask().Type == TaskType.task_buy_player)
            {
                CompleteActiveTaskSignal.Dispatch(() =>
                {
                    Release();
                });
            }
        }


        private void DispatchSuccess()
        {
            // A null handler is skipped, so callers need not supply one.
            if (SuccessHandler != null) SuccessHandler.Invoke();
        }
    }
}
