/*
 * Styles TextMeshPro labels and UI Images from a float roundedLevel; each of the five methods
 * takes its target component plus that level.
 */
using TMPro;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UIExtensions
{
    public interface IRatingRenderHelper
    {
        void SetupRatingLabelOutlineColor(TextMeshProUGUI label, float roundedLevel);
        void SetupRatingLabelColor(TextMeshProUGUI label, float roundedLevel);
        void SetupQualityImagePlayer(Image image, float roundedLevel);
        void SetupQualityImageTeam(Image image, float roundedLevel);
        void SetupQualityImageSmall(Image image, float roundedLevel);
    }
}
