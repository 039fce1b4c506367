namespace Alsanor.RoadToGlory.Teams
{
    public class SpecialPlayerAbility
    {
        public string type { get; set; }

        public int currentXP { get; set; }

        public int requiredXP { get; set; }

        public bool HasAbility()
        {
            return !string.IsNullOrEmpty(type);
        }
    }
}
