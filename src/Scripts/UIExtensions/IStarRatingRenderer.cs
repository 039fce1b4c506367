/*
 * Declares Render overloads for two targets, RatingQualityView and PlayerLevelRatingBar. They take
 * a single player, a list of players, a raw float level, or a player with training data or
 * approximate XP.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.UIExtensions
{
    public interface IStarRatingRenderer
    {
        void Render(RatingQualityView target, TeamPlayerData data, bool smallBackground = false);
        void Render(RatingQualityView target, IList<TeamPlayerData> data, bool smallBackground = false);
        void Render(RatingQualityView target, IList<PlayerVO> data, bool smallBackground = false);

        void Render(PlayerLevelRatingBar target, TeamPlayerData data);
        /// <summary>
        /// animate defaults to true here and on the PlayerVO overload. smallBackground defaults to
        /// false on the RatingQualityView overloads except the float one, where it is required.
        /// </summary>
        void Render(PlayerLevelRatingBar target, TeamPlayerData data, TrainingResult training, bool animate = true);
        void Render(PlayerLevelRatingBar target, PlayerVO data, int approxXP, bool animate = true);

        void Render(RatingQualityView target, float roundedLevel, bool smallBackground);

    }
}
