/*
 * Adds one AgeConfig to the age model for each entry in the "age" section. Each entry's key is the
 * age and its "condition_multiplier" is stored as a float.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using LitJson;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class AgeConfigParser : IAgeConfigPaser
    {
        [Inject]
        public IAgeModel AgeModel { get; set; }

        public void Parse(JsonData json)
        {
            foreach (KeyValuePair<string, JsonData> item in json.AsDictionary) {
                // Convert.ToInt32 turns a key such as "25" into age 25, and throws for a key that
                // is not numeric.
                AgeConfig config = new AgeConfig() {
                    age = System.Convert.ToInt32(item.Key),
                    conditionMultiplier = (float)item.Value.ParseDouble("condition_multiplier")
                };
                
                AgeModel.AddConfig(config);
            }
        }
        public string JsonKey()
        {
            return "age";
        }
    }
}
