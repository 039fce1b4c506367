using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.UIExtensions
{
    public class StarRatingRenderer : IStarRatingRenderer
    {
        [Inject]
        public ITeamUtil TeamUtil { get; set; }

        [Inject]
        public IRatingRenderHelper RatingRenderHelper { get; set; }

        public void Render(RatingQualityView target, TeamPlayerData data, bool smallBackground = false)
        {
            Render(target, data.roundedLevel, smallBackground);
        }

        public void Render(RatingQualityView target, IList<TeamPlayerData> data, bool smallBackground = false)
        {
            Render(target, TeamUtil.RoundedLevelForTeam(data), smallBackground, true);
        }

        public void Render(RatingQualityView target, IList<PlayerVO> data, bool smallBackground = false)
        {
            Render(target, TeamUtil.RoundedLevelForTeam(data), smallBackground, true);
        }

        public void Render(PlayerLevelRatingBar target, TeamPlayerData data)
        {
            target.SetLevel(data.rawLevel, data.rawLevel, false);
        }

        public void Render(PlayerLevelRatingBar target, TeamPlayerData data, TrainingResult training, bool animate = true)
        {
            target.SetLevel(data.rawLevel, training.rawLevel, animate);
        }

        public void Render(PlayerLevelRatingBar target, PlayerVO data, int approxXP, bool animate = true)
        {
            target.SetLevel(data.oldLevel, data.level, animate && approxXP != 0);
        }

        public void Render(RatingQualityView target, float roundedLevel, bool smallBackground)
        {
            Render(target, roundedLevel, smallBackground, false);
        }

        private void Render(RatingQualityView target, float roundedLevel, bool smallBackground, bool isTeam)
        {
            target.SetRating(roundedLevel, smallBackground);
            if (smallBackground)
            {
                RatingRenderHelper.SetupQualityImageSmall(target.ActiveQualityImage, roundedLevel);
            }
            else if (isTeam)
            {
                RatingRenderHelper.SetupQualityImageTeam(target.ActiveQualityImage, roundedLevel);
            }
            else
            {
                RatingRenderHelper.SetupQualityImagePlayer(target.ActiveQualityImage, roundedLevel);
            }
            RatingRenderHelper.SetupRatingLabelOutlineColor(target.RatingLabel, roundedLevel);
        }
    }
}
