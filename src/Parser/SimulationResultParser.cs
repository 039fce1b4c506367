/*
 * Reads one team's simulation output into a SimulationResultVO: its stats, tactic, post-match
 * quote and reason, and its injured, red-carded and yellow-carded player IDs. Every field is
 * optional, and stats are delegated to the injected stats parser.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser
{
	public class SimulationResultParser : ISimulationResultParser
	{
		public SimulationResultParser ()
		{
		}

		[Inject]
		public IStatsParser StatsParser { get; set; }

		public SimulationResultVO Parse (JsonData json)
		{
			SimulationResultVO simResults = new SimulationResultVO ();

			if (json.AsDictionary.ContainsKey ("stats")) {
				simResults.gameStats = StatsParser.Parser (json.AsDictionary ["stats"]);
			}

			if (json.AsDictionary.ContainsKey ("tactic")) {
				simResults.tactic = (TacticsType)Enum.Parse (typeof(TacticsType), json.ParseString ("tactic"));
			}

			if (json.AsDictionary.ContainsKey ("post_match_quote")) {
				simResults.quote.post_match_quote = json.ParseString ("post_match_quote");
			}
			if (json.AsDictionary.ContainsKey ("post_match_reason")) {
				simResults.quote.post_match_reason = json.ParseString ("post_match_reason");
			}

			// Unlike the card lists below, a missing injury list leaves InjuredPlayers unset
			// rather than empty.
			if (json.AsDictionary.ContainsKey ("injured_player_ids")) {
				simResults.InjuredPlayers = ParsePlayerIds (json["injured_player_ids"]);
			}

			// Missing card lists become empty lists, so callers can iterate them without a null
			// check.
			if( json.AsDictionary.ContainsKey("red_card_player_ids"))
                simResults.redCardPlayers = ParsePlayerIds(json["red_card_player_ids"]);
            else
                simResults.redCardPlayers = new List<string>();

            if (json.AsDictionary.ContainsKey("yellow_card_player_ids"))
                simResults.yellowCardPlayers = ParsePlayerIds(json["yellow_card_player_ids"]);
            else
                simResults.yellowCardPlayers = new List<string>();

            return simResults;
		}

		/// <summary>
		/// Each array element is stored through its ToString form, keeping the array order.
		/// </summary>
		private List<string> ParsePlayerIds (JsonData json)
		{
			var playerIds = new List<string>();
			foreach (var id in json.AsArray) {
				playerIds.Add (id.ToString());
			}
			return playerIds;
		}
	}
}
