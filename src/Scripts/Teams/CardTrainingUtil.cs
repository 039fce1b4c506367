using System;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Teams
{
    public class CardTrainingUtil : ICardTrainingUtil
    {
        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        public int TokenCostToSkipTraining(TeamPlayerData player)
        {
            var remaining = player.nextCardTraining - TimeUtil.CurrentTime;
            if (remaining <= TimeSpan.Zero)
            {
                return 0;
            }
            int hours = (int)Math.Ceiling(remaining.TotalHours);
            return (int)Math.Ceiling(hours * Constants.CARD_TRAINING_TOKEN_PRICE_PER_HOUR);
        }
    }
}
