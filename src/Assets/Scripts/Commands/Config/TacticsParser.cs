/*
 * Builds the list of available tactics from the "tactic" section and adds a synthetic "none"
 * tactic at the end. Each tactic takes its type from its key and optionally reads short name, long
 * name and description keys. It also reads up to three required abilities, resolved through the
 * special abilities model while parsing. Key player locations come from "pos" entries whose value
 * is "1". The finished list replaces the tactics model's available tactics in one call.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Parser;
using System;
using UnityEngine;
using Alsanor.RoadToGlory.Teams;
using LitJson;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class TacticsParser : IConfigParser, ITacticsParser
    {
        #region dependencies

        [Inject]
        public ISpecialAbilitiesModel SpecialAbilitiesModel
        {
            get;
            set;
        }


        [Inject]
        public ITacticsModel TacticsModel
        {
            get;
            set;
        }

        #endregion

        #region IConfigParser implementation

        public void Parse(LitJson.JsonData json)
        {
            var tacticsList = new List<Tactic>();
            foreach (var kvp in json.AsDictionary)
            {
                // An unknown tactic key makes Enum.Parse throw; nothing here catches it, so
                // SetAvailableTactics is then never reached.
                tacticsList.Add(GenerateTacticsDto(kvp));
            }


            var noTacticsDto = GenerateNoTacticDto();

            // The "none" tactic is always appended last, so even an empty section yields a
            // one-entry list.
            tacticsList.Add(noTacticsDto);
            TacticsModel.SetAvailableTactics(tacticsList);
        }


        public string JsonKey()
        {
            return "tactic";
        }

        #endregion

        #region statics

        /// <summary>
        /// Sets neither a description nor key player locations, so those keep their default values.
        /// </summary>
        private static Tactic GenerateNoTacticDto()
        {
            var noTacticsDto = new Tactic
            {
                Type = TacticsType.none,
                ShortNameKey = "no_tactics_selected",
                LongNameKey = "no_tactics_selected",
                RequiredAbilities = new List<SpecialAbilityVO>(),
            };
            return noTacticsDto;
        }

        #endregion

        private Tactic GenerateTacticsDto(KeyValuePair<string, LitJson.JsonData> keyValue)
        {
            var tactic = new Tactic
            {
                Type = (TacticsType) Enum.Parse(typeof(TacticsType), keyValue.Key),
                RequiredAbilities = new List<SpecialAbilityVO>(),
                KeyPlayerLocations = new List<string>()
            };
            // Each text key is optional and keeps its default value when absent.
            if (keyValue.Value.AsDictionary.ContainsKey("shortname"))
            {
                tactic.ShortNameKey = keyValue.Value["shortname"].ToString();
            }
            if (keyValue.Value.AsDictionary.ContainsKey("longname"))
            {
                tactic.LongNameKey = keyValue.Value["longname"].ToString();
            }
            if (keyValue.Value.AsDictionary.ContainsKey("description"))
            {
                tactic.DescriptionKey = keyValue.Value["description"].ToString();
            }
            // Abilities are appended in the order 1, 2, 3, skipping any that are absent; with only
            // ability_2 present, the list has one entry.
            if (keyValue.Value.AsDictionary.ContainsKey("ability_1"))
            {
                var ability1 = keyValue.Value.ParseString( "ability_1");
                tactic.RequiredAbilities.Add(SpecialAbilitiesModel.GetDtoForSpecialType(ability1));
            }
            if (keyValue.Value.AsDictionary.ContainsKey("ability_2"))
            {
                var ability2 = keyValue.Value.ParseString( "ability_2");
                tactic.RequiredAbilities.Add(SpecialAbilitiesModel.GetDtoForSpecialType(ability2));
            }
            if (keyValue.Value.AsDictionary.ContainsKey("ability_3"))
            {
                var ability3 = keyValue.Value.ParseString( "ability_3");
                tactic.RequiredAbilities.Add(SpecialAbilitiesModel.GetDtoForSpecialType(ability3));
            }
            // The locations are kept as raw key strings and are not converted to PlayerTypes.
            if (keyValue.Value.AsDictionary.ContainsKey("pos"))
            {
                var posDict = keyValue.Value.AsDictionary["pos"];
                if (posDict != null)
                {
                    foreach (var keyPlayerPosition in posDict.AsDictionary.Keys)
                    {
                        // For example, "pos": {"LW": "1", "RW": "0"} adds only "LW".
                        if (string.Equals(posDict.ParseString( keyPlayerPosition), "1"))
                        {
                            tactic.KeyPlayerLocations.Add(keyPlayerPosition);
                        }
                    }
                }
            }
            return tactic;
        }
    }
}
