/*
 * Builds the post-match data for a locally simulated amateur match and hands it to the injected
 * success handler. MatchId must name a TaskType member, because Enum.Parse turns it into the key
 * for the league's match table. While that match task is active, the stored home team's players
 * are replaced with the user's current active players. If the match recorded an injured formation
 * position, the player closest to that position is also added to the home side's injured list.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using System;
	using Alsanor.RoadToGlory.Economy;
	using Alsanor.RoadToGlory.Ftue;
	using Alsanor.RoadToGlory.LocalStorage;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Teams;
	using Alsanor.RoadToGlory.Util;

	public class LoadMatchDataLocal : Command
	{
		[Inject] public string MatchId { get; set; }
		[Inject] public Action<PostMatchVO> SuccessHandler { get; set; }
		[Inject] public IAmateurLeagueModel AmateurLeague { get; set; }
		[Inject] public ITaskManager TaskManager { get; set; }
		[Inject] public IUserTeam UserTeam { get; set; }
		[Inject] public IPlayerFinder PlayerFinder { get; set; }
		[Inject] public IMatchScheduleFacade MatchScheduleFacade { get; set; }

		public override void Execute ()
		{
			TaskType matchTask = (TaskType)Enum.Parse (typeof(TaskType), MatchId); 
			AmateurMatchData amateurMatchData = AmateurLeague.Matches [matchTask];
			PostMatchVO postMatchVO = amateurMatchData.PostMatchData;

			if (TaskManager.IsTaskActive (matchTask)) {
				var activePlayers = UserTeam.ActivePlayersVo ();

				postMatchVO.match.homeTeam.players = activePlayers;

				if (amateurMatchData.InjuredPlayerPosition != null) {

					string playerID = PlayerFinder
								.FindClosestPlayerFromFormationPosition (postMatchVO.match.homeTeam.players, amateurMatchData.InjuredPlayerPosition).ID;
					postMatchVO.SimulationResults.home.InjuredPlayers.Add (playerID);
				}
			}

			// The handler runs whether or not the task was active; for an inactive task it
			// receives the stored data unchanged.
			SuccessHandler.Invoke (postMatchVO);
		}
	}

}
