/*
 * Shows a player's quality as a background image, whose look the rating helper picks from the
 * rating value.
 */
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.UIExtensions;

namespace Alsanor.RoadToGlory.UI
{
    public class QualityElement : AbstractTeamPlayerDisplayElement
    {
        [SerializeField]
        private Image ratingBackground;
        
        public override TeamPlayerElementType Type
        {
            get
            {
                return TeamPlayerElementType.quality;
            }
        }

        public void Setup(float rating, IRatingRenderHelper ratingHelper)
        {
            // All styling is delegated to the helper; this element only supplies its image.
            ratingHelper.SetupQualityImagePlayer(ratingBackground, rating);
        }
    }
}
