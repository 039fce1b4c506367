/*
 * Takes a game-state JSON payload and hands its sections to the injected models and sub-parsers.
 * Parse accepts either the game state itself or an object that wraps it under a "gamestate" key.
 * It handles the team section first, then runs the cup progression, economy, premium market,
 * sponsor and statistics parsers on the same object. The statistics result is stored on the user
 * controller. The team section sets the drill timeout, tactic, player roster and formation.
 */
using LitJson;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Parser
{
	public class GameStateParser : IGameStateParser
	{
        public GameStateParser()
		{

		}
		
		[Inject]
		public IEconomyParser EconomyParser { get; set; }

		[Inject]
		public IUserTeam UserTeam { get; set; }
		
		[Inject]
		public ITrainingManager TrainingManager { get; set; }
		
		[Inject]
		public ITacticsModel TacticModel { get; set; }
		
		[Inject]
		public IUserController UserController { get; set; }
		
		[Inject]
		public ITeamPlayerParser PlayerParser { get; set; }
		
		[Inject]
		public ITimeUtil TimeUtil { get; set; }
		
		[Inject]
		public IPremiumTransferMarketParser PremiumParser { get; set; }
		
		[Inject]
		public ISignedSponsorParser SignedSponsorParser { get; set; }
		
		[Inject]
		public IUserStatisticsParser StatisticsParser{ get; set;}
		
		[Inject]
		public IFormationParser FormationParser{get;set;}
		
		[Inject]
		public ICupProgressionParser CupProgressionParser {get;set;}
	
		public void Parse (LitJson.JsonData json)
		{
			var gameState = json;
			// When a "gamestate" key is present it is unwrapped; otherwise the given object is
			// treated as the game state.
			if (json.AsDictionary.ContainsKey("gamestate")) {
				gameState = json ["gamestate"];
			}

			ParseTeam( gameState);
			CupProgressionParser.Parse(gameState);
            EconomyParser.Parse( gameState);
			PremiumParser.Parse( gameState);
			SignedSponsorParser.Parse( gameState);
			UserController.statistics = StatisticsParser.Parse( gameState);

		}

		private void ParseTeam (LitJson.JsonData gameState)
		{				
			// Without a team key all team updates are skipped; with one, "drill_timeout" (a Unix
			// timestamp), "tactic", "players" and "formation" are all read.
			if(gameState.AsDictionary.ContainsKey("team")){
				var team = gameState["team"];
				var timeoutTimestamp = team.ParseDouble("drill_timeout");
				TrainingManager.NextDrillAt = TimeUtil.ConvertUnixTimeToDateTime(timeoutTimestamp);

				var tacticType = team.ParseEnum<TacticsType> ("tactic");
				TacticModel.SetSelectedTacticByType( tacticType);
				  
				// The roster is set with SetNewTeam before the formation is set with SetFormation.
				var players = ParsePlayers( team.AsDictionary["players"]);
				UserTeam.SetNewTeam( players);
				
				var formation = FormationParser.ParseFormation( team.AsDictionary[ "formation"]);
				UserTeam.SetFormation( formation);
			}
		}

		/// <summary>
		/// Builds one TeamPlayerData per entry of the players object, in the order the dictionary
		/// enumerates them.
		/// </summary>
		private System.Collections.Generic.List<TeamPlayerData> ParsePlayers (JsonData players)
		{
			var list = new System.Collections.Generic.List<TeamPlayerData> ();
			foreach( var item in players.AsDictionary) {
				var teamPlayerData = PlayerParser.ParsePlayer( item.Value);
				// The JSON key becomes the player ID, overwriting any ID the player parser set.
				teamPlayerData.ID = item.Key;
				list.Add( teamPlayerData);
			}
			return list;
		}

	}
}
