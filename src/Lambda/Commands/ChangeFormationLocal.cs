/*
 * Saves the formation edited in the view model to the user team, loads the team's formation back
 * into the view model, persists, and shows a success modal. When the modal returns, a check runs
 * for whether any active player is newly added. If so, the newly-added list is cleared, and the
 * substitution task is completed when it is the active one. Retain at the start keeps the command
 * alive until Release runs on every branch of the callback.
 */
using System;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.LocalStorage;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Commands
{
    public class ChangeFormationLocal : strange.extensions.command.impl.Command
    {
        [Inject]
        public IFormationViewModel formationViewModel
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
        public ITaskManager TaskManager
        {
            get;
            set;
        }
        
        [Inject]
        public INewlyAddedPlayersModel NewlyAddedPlayersModel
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
        public ILocalizationService Localization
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
            Retain ();
            var formation = formationViewModel.CopyViewFormation();
            UserTeam.SetFormation(formation);
            // The view model is reset from the team's stored formation, so the view shows exactly
            // what SetFormation kept.
            formationViewModel.SetViewFormation(UserTeam.Formation);
            Storage.PersistGamestate();
            //BD-1084 show save formation confirmation view
            ViewManager.OpenView(ViewType.modal_success, this.Localization.GetText("squad_formation_saved"), result =>
            {
                // The modal's result value is not inspected; this check runs however the modal was
                // closed.
                if (HasSwappedInNewlyAddedPlayer())
                {
                    // Clears the list only when at least one newly added player now sits in the
                    // active lineup.
                    NewlyAddedPlayersModel.Clear();
                    if (TaskManager.GetActiveTask().Type == TaskType.task_sub_purchased_player)
                    {
                        // Release is passed as the completion callback, so the command ends only
                        // after the task completes.
                        CompleteActiveTaskSignal.Dispatch(Release);
                    }
                    else
                    {
                        Release();
                    }
                }
                else
                {
                    Release();
                }
            });
        }


        /// <summary>
        /// Returns true at the first active player whose ID is in the newly-added model; an empty
        /// active list gives false.
        /// </summary>
        private bool HasSwappedInNewlyAddedPlayer()
        {
            foreach (TeamPlayerData playerData in UserTeam.ActivePlayerData())
            {
                if (NewlyAddedPlayersModel.ContainsPlayer(playerData.ID))
                {
                    return true;
                }
            }
            
            
            return false;
        }
    }
}
