/*
 * Extension helpers on CompetitionType: a lookup of localization keys and a test for practice
 * competitions based on the enum name.
 */
namespace Alsanor.RoadToGlory.Models {

    public static class CompetitionTypeExtensions {

        private static readonly System.Collections.Generic.Dictionary<CompetitionType, string> _localization = new System.Collections.Generic.Dictionary<CompetitionType, string>() {
            { CompetitionType.league, "league" },
            { CompetitionType.cup, "cup" },
            { CompetitionType.amateur_league, "amateur_league" },
            { CompetitionType.practice_local, "practice_local" },
            { CompetitionType.practice_national, "practice_national" },
            { CompetitionType.practice_international, "practice_international" }
        };

        public static string LocalizationKey (this CompetitionType type) {
            // Returned for any type that is not in the table.
            string localizationKey = "missing_key";

            if (_localization.ContainsKey(type)) {
                localizationKey = _localization[type];
            }

            return localizationKey;
        }

        public static bool IsPractice(this CompetitionType type) {
            // Splits the enum name on underscores. For example, practice_local gives "practice"
            // and "local" and counts as practice, amateur_league does not, and a name with no
            // underscore never counts.
            var typeValues = type.ToString().Split ('_');
            return typeValues.Length > 1 && typeValues[0] == "practice";
        }
    }
}
