/*
 * Reads the "condk" section, where each tactic name maps "grid,index" position strings to float
 * multipliers, and registers one multiplier map per TacticsType. Any exception inside a tactic is
 * logged and that tactic is skipped, while the others still load.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory;
using Alsanor.RoadToGlory.Models;
using UnityEngine;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class TacticConditionMultipliersParser : IConfigParser, ITacticsConditionMultiplierParser
    {
        [Inject]
        public ITacticConditionMultipliers TacticConditionMultipliers
        {
            get;
            set;
        }


        public void Parse(LitJson.JsonData json)
        {
            foreach (var kvp in json.AsDictionary)
            {
                try
                {
                    var conditionMultipliers = new Dictionary<GridPoint, float>();
                    foreach (var multiplierKvp in kvp.Value.AsDictionary)
                    {
                        var location = ParsePosition(multiplierKvp.Key);
                        var multiplier = (float) System.Convert.ToDouble(multiplierKvp.Value.ToString());
                        // Uses the indexer, so a position that appears twice keeps its last
                        // multiplier.
                        conditionMultipliers[location] = multiplier;
                    }
                    // The tactic name is parsed only after its map is built; an unknown name
                    // throws and discards the whole map through the catch below.
                    var type = (TacticsType) Enum.Parse(typeof(TacticsType), kvp.Key);
                    TacticConditionMultipliers.AddConditionMultipliersForTactic(type, conditionMultipliers);
                }
                catch (Exception e)
                {
                    Debug.LogError("Couldn't parse TacticsType " + kvp.Key + " " + e.Message);
                }
            }
        }


        private GridPoint ParsePosition(string posString)
        {
            // "3,2" gives GridPoint(3, 2); a string with no comma throws, and the catch in Parse
            // handles it.
            var coords = posString.Split(',');
            var grid = int.Parse(coords[0]);
            var index = int.Parse(coords[1]);
            return new GridPoint(grid, index);
        }


        public string JsonKey()
        {
            return "condk";
        }
    }
}
