/*
 * Lookup of per-age settings filled through AddConfig; ages without a config fall back to a
 * condition multiplier of 1.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models {
    public class AgeModel : IAgeModel {

        private Dictionary<int, AgeConfig> configs = new Dictionary<int, AgeConfig>();

        public void AddConfig (AgeConfig config) {
            // A later config for the same age replaces the earlier one.
            configs[config.age] = config;
        }

        public AgeConfig GetConfigForAge(int age) {
            if (configs.ContainsKey(age)) {
                return configs[age];
            }
            // The fallback is built fresh on each call and is not stored in the dictionary.
            return new AgeConfig(age);
        }
    }

    public struct AgeConfig {
        public int age;
        public float conditionMultiplier;

        public AgeConfig (int age) {
            this.age = age;
            conditionMultiplier = 1f;
        }
    }
}
