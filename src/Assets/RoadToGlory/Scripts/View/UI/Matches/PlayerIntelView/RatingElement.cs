/*
 * Shows a player's rating as outlined text, either as a whole number or with one decimal place.
 */
using UnityEngine;
using TMPro;
using Alsanor.RoadToGlory.UIExtensions;

namespace Alsanor.RoadToGlory.UI
{
    public class RatingElement : AbstractTeamPlayerDisplayElement
    {
        [SerializeField]
        private TextMeshProUGUI ratingLabel;

        public override TeamPlayerElementType Type
        {
            get
            {
                return TeamPlayerElementType.rating;
            }
        }

        public void Setup(float rating, IRatingRenderHelper ratingHelper, bool showDecimal)
        {
            // The outline colour is chosen from the unrounded rating.
            ratingHelper.SetupRatingLabelOutlineColor(ratingLabel, rating);
            if (!showDecimal)
            {
                // Flooring first matters: 7.86 shows as "7", whereas the "0" format alone would
                // round it to "8".
                rating = Mathf.Floor(rating);
                ratingLabel.text = rating.ToString("0");
            }
            else
            {
                ratingLabel.text = rating.TruncateToFirstDecimal().ToString("0.0");
            }
        }
    }
}
