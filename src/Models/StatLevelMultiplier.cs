/*
 * Six float multipliers, one per stat: pass, interception, control, tackling, scoring and
 * blocking.
 */
namespace Alsanor.RoadToGlory.Models {
    public struct StatLevelMultiplier {
        public float pass;
        public float interception;
        public float control;
        public float tackling;
        public float scoring;
        public float blocking;
    }
}
