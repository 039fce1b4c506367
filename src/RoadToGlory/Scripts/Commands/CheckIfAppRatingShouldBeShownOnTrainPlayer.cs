/*
 * Rating trigger after training. It adds the XP of the two training cards, asks LevelUtil for the
 * predicted training result, and returns true when the player would reach at least the next whole
 * level.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Commands
{
    public class CheckIfAppRatingShouldBeShownOnTrainPlayer : CheckIfAppRatingShouldBeShown
    {
        [Inject]
        public List<CardType> TrainingCards { get; set; }

        [Inject]
        public TeamPlayerData TrainedPlayer { get; set; }

        [Inject]
        public ICardModel CardModel { get; set; }

        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public ILevelUtil LevelUtil { get; set; }

        public override bool ShouldAppRatingBeShown()
        {
            // Any card count other than two throws here, and Execute in the base class does not
            // catch the exception.
            if (TrainingCards.Count != 2)
            {
                throw new ArgumentException("Expected two cards");
            }

            var first = CardModel.GetXpForCardType(TrainingCards[0]);
            var second = CardModel.GetXpForCardType(TrainingCards[1]);
            var sum = first + second;

            var prediction = LevelUtil.GetTrainingResultFromXpGain(TrainedPlayer, sum);
            // The cast truncates the fraction. A rawLevel of 4.7 gives 4 and a ceiling of 5, so a
            // predicted 5.1 returns true and 4.9 returns false.
            int rounded = (int)TrainedPlayer.rawLevel;
            int levelCeiling = rounded + 1;
            return prediction.rawLevel >= levelCeiling;   
        }
    }
}
