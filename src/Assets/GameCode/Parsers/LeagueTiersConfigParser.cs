/*
 * Reads the "league_tiers" section as a map from tier number to an integer threshold and replaces
 * the model's thresholds in one call.
 */
using System.Collections.Generic;
using UnityEngine;

using LitJson;

using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Parser
{
	public class LeagueTiersConfigParser : RoadToGlory.Commands.Config.IConfigParser, ILeagueTiersConfigParser
	{
		[Inject]
		public ILeagueTiersModel LeagueTiersModel { get; set; }

		public string JsonKey ()
		{
			return "league_tiers";
		}

		public void Parse (JsonData json)
		{
			Dictionary<int,int> thresholds = new Dictionary<int, int>();
			foreach(KeyValuePair<string, JsonData> keyValue in json.AsDictionary)
			{
				// Both the keys and the values must be integer text. A non-numeric entry throws
				// FormatException. Two keys that parse to the same number, such as "1" and "01",
				// make Dictionary.Add throw, so SetThresholds is never reached.
				thresholds.Add(int.Parse(keyValue.Key), int.Parse(keyValue.Value.ToString()));
			}
			LeagueTiersModel.SetThresholds(thresholds);
		}
	}
}
