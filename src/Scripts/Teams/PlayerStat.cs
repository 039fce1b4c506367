namespace Alsanor.RoadToGlory.Teams
{
    public class PlayerStat
    {
        public PlayerStat(int xp = 0)
        {
            this.xp = xp;
        }

        public int xp { get; set; }

        public int level
        {
            get { return LevelUtil.LevelForXp(xp); }
        }

        public float exactLevel
        {
            get
            {
                int current = level;
                int from = LevelUtil.XpForLevel(current);
                int to = LevelUtil.XpForLevel(current + 1);
                return current + (to > from ? (float)(xp - from) / (to - from) : 0f);
            }
        }
    }
}
