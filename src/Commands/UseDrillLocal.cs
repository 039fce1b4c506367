/*
 * Runs a drill locally. The drill model names the player types the drill affects, the user team
 * filters its players by those types, and each affected player gets the drill's XP for their
 * position. The game state is then persisted. If the start-drill FTUE task is active, the command
 * is retained until task completion calls back; otherwise it finishes synchronously.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Teams;
	using System.Collections.Generic;
	using Alsanor.RoadToGlory.View;
	using Alsanor.RoadToGlory.Ftue;
	using Alsanor.RoadToGlory.LocalStorage;

	public class UseDrillLocal : Command
	{
		[Inject] public DrillType Drill { get; set; }

		[Inject] public IUserTeam UserTeam { get; set; }
		[Inject] public IDrillModel DrillModel { get; set; }
		[Inject] public ILevelUtil LevelUtil { get; set; }
		[Inject] public ITaskManager TaskManager { get; set; }
		[Inject] public ILocalStorage Storage { get; set; }
		[Inject] public IViewManager ViewManager { get; set; }

		[Inject] public CompleteActiveTaskSignal CompleteActiveTaskSignal { get; set; }

		public override void Execute ()
		{	
			List<PlayerTypes> playerTypes = DrillModel.GetAffectedPlayersForDrill (Drill);
			IList<TeamPlayerData> affectedPlayers = UserTeam.TeamFilteredByTypes (playerTypes);


			foreach (TeamPlayerData playerData in affectedPlayers) {
				StatXpGain xpToAdd = DrillModel.GetXpForPlayerAndDrill(playerData.position, Drill);
				LevelUtil.ApplyXpToPlayer(playerData, xpToAdd);
			}

			Storage.PersistGamestate ();

			// Retain happens only on this branch, so the completion callback is the only place
			// that must call Release.
			if (TaskManager.IsTaskActive(TaskType.task_start_drill)) {
				Retain ();
				CompleteActiveTaskSignal.Dispatch (delegate {
					Release();
				});
			}
		}
	}
}
