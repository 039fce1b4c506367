namespace Alsanor.RoadToGlory.Teams
{
    public class TrainingResult
    {
        public PlayerStat passing { get; set; }

        public PlayerStat intercepting { get; set; }

        public PlayerStat control { get; set; }

        public PlayerStat tackling { get; set; }

        public PlayerStat scoring { get; set; }

        public PlayerStat blocking { get; set; }

        public float rawLevel { get; set; }
    }
}
