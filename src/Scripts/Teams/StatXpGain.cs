namespace Alsanor.RoadToGlory.Teams
{
    public struct StatXpGain
    {
        public int pass;
        public int interception;
        public int control;
        public int tackling;
        public int scoring;
        public int blocking;
        public int specialXP;
        public int condition;

        public bool IsNullTraining()
        {
            return pass == 0 && interception == 0 && control == 0 && tackling == 0 && scoring == 0 && blocking == 0 && specialXP == 0;
        }

        public int ForStat(StatsType type)
        {
            switch (type)
            {
                case StatsType.Pass: return pass;
                case StatsType.Intercept: return interception;
                case StatsType.Scoring: return scoring;
                case StatsType.Blocking: return blocking;
                case StatsType.Control: return control;
                default: return tackling;
            }
        }

        public static StatXpGain operator +(StatXpGain a, StatXpGain b)
        {
            return new StatXpGain
            {
                pass = a.pass + b.pass,
                interception = a.interception + b.interception,
                control = a.control + b.control,
                tackling = a.tackling + b.tackling,
                scoring = a.scoring + b.scoring,
                blocking = a.blocking + b.blocking,
                specialXP = a.specialXP + b.specialXP,
                condition = a.condition + b.condition
            };
        }
    }
}
