/*
 * Rating trigger for team drills: returns true once the consecutive team drill count reaches the
 * configured number of required days.
 */
using Alsanor.RoadToGlory.Model;

namespace Alsanor.RoadToGlory.Commands
{
    public class CheckIfAppRatingShouldBeShownOnUseDrills : CheckIfAppRatingShouldBeShown
    {
        public override bool ShouldAppRatingBeShown()
        {
            return UsageStatistics.NumberOfConsecutiveTeamDrills >= AppRatingConfig.RequiredDaysOfConsecutiveTeamDrills;
        }
    }
}
