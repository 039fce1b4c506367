/*
 * Fills the stat level model with per-stat growth multipliers for each player type from the
 * "starcalc" section. Two shorthand keys each cover a pair of positions, and every other key must
 * be a PlayerTypes name.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using LitJson;

using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Commands.Config
{
	public class LevelMultiplierDataParser : IConfigParser, ILevelMultiplierParser
	{
		[Inject]
		public IStatLevelModel LevelModel { get; set; }

		public void Parse (JsonData json)
		{
			foreach (KeyValuePair<string, JsonData> keyValue in json.AsDictionary)
			{
				// "W" applies one block of numbers to both LW and RW, and "B" applies one to both
				// LB and RB. CreateLevelMultiplier is called once per type, so each player type
				// holds its own StatLevelMultiplier object, not a shared one.
				if(keyValue.Key.Equals("W"))
				{
				    LevelModel.SetLevelMultiplierForPlayerType(CreateLevelMultiplier(keyValue.Value), PlayerTypes.LW);
				    LevelModel.SetLevelMultiplierForPlayerType(CreateLevelMultiplier(keyValue.Value), PlayerTypes.RW);
				}
				else if(keyValue.Key.Equals("B"))
				{
				    LevelModel.SetLevelMultiplierForPlayerType(CreateLevelMultiplier(keyValue.Value), PlayerTypes.LB);
				    LevelModel.SetLevelMultiplierForPlayerType(CreateLevelMultiplier(keyValue.Value), PlayerTypes.RB);
				}
				else
				{
					// Any other key must match a PlayerTypes name exactly. Otherwise Enum.Parse
					// throws, and the remaining entries are not processed.
					var playerType = (PlayerTypes)Enum.Parse(typeof(PlayerTypes), keyValue.Key);
					LevelModel.SetLevelMultiplierForPlayerType(CreateLevelMultiplier(keyValue.Value), playerType);
				}
			}
		}

		/// <summary>
		/// Maps JSON stat names onto fields whose names differ. For example, "passing" fills pass
		/// and "intercepting" fills interception. Each value is narrowed from double to float.
		/// </summary>
		private static StatLevelMultiplier CreateLevelMultiplier(JsonData data)
		{
			StatLevelMultiplier multiplier = new StatLevelMultiplier();
			multiplier.pass = (float)data.ParseDouble("passing");
			multiplier.interception = (float)data.ParseDouble("intercepting");
			multiplier.control = (float)data.ParseDouble("control");
			multiplier.tackling = (float)data.ParseDouble("tackling");
			multiplier.scoring = (float)data.ParseDouble("scoring");
			multiplier.blocking = (float)data.ParseDouble("blocking");

			return multiplier;
		}
		public string JsonKey ()
		{
			return "starcalc";
		}
	}
}
