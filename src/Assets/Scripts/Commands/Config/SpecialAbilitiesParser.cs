/*
 * Builds SpecialAbilityVO entries from the "ability" JSON section and hands them to the special
 * abilities model. Each key becomes both the type and the name, with the description and long-name
 * key read from fields. Positions come from those entries whose key names a PlayerTypes member and
 * whose value is "1".
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class SpecialAbilitiesParser : IConfigParser, ISpecialAbilitiesParser
    {
        [Inject]
        public ISpecialAbilitiesModel SpecialAbilitiesModel
        {
            get;
            set;
        }

        public void Parse(LitJson.JsonData json)
        {
            var abilitiesList = new List<SpecialAbilityVO>();
            foreach (var ability in json.AsDictionary)
            {
                var dto = new SpecialAbilityVO
                {
                    type = ability.Key,
                    abilityName = ability.Key,
                    description = ability.Value.ParseString("description"),
                    nameLocaKey = ability.Value.ParseString("longname"),
                    positions = new List<PlayerTypes>()
                };

                foreach (var position in ability.Value.AsDictionary)
                {
                    // Keys such as "description" that are not PlayerTypes names are skipped here;
                    // Enum.IsDefined matches names case-sensitively.
                    if (Enum.IsDefined(typeof(PlayerTypes), position.Key))
                    {
                        // Compares the value's text with "1", so for example "LW": 0 leaves LW out
                        // of the list.
                        if (position.Value.ToString().Equals("1"))
                        {
                            dto.positions.Add((PlayerTypes) Enum.Parse(typeof(PlayerTypes), position.Key));
                        }
                    }
                }

                abilitiesList.Add(dto);
            }

            // An empty section leaves the model untouched instead of passing it an empty list.
            if (abilitiesList.Count != 0)
            {
                SpecialAbilitiesModel.AddSpecialDTOs(abilitiesList);
            }
        }

        public string JsonKey()
        {
            return "ability";
        }
    }
}
