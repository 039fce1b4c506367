using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Util;
using TMPro;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UIExtensions
{
    public class RatingRenderHelper : IRatingRenderHelper
    {
        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public IAssetsCache AssetsCache { get; set; }

        [Inject]
        public ICachedTextOutlineHelper CachedTextOutlineHelper { get; set; }

        public void SetupRatingLabelOutlineColor(TextMeshProUGUI label, float roundedLevel)
        {
            CachedTextOutlineHelper.SetLabelOutlineColorCached(label, OutlineWidth.Medium, Constants.DarkColorForQuality[Quality(roundedLevel)]);
        }

        public void SetupRatingLabelColor(TextMeshProUGUI label, float roundedLevel)
        {
            label.color = Constants.LightColorForQuality[Quality(roundedLevel)];
        }

        public void SetupQualityImagePlayer(Image image, float roundedLevel)
        {
            SetQualitySprite(image, "quality_player_", roundedLevel);
        }

        public void SetupQualityImageTeam(Image image, float roundedLevel)
        {
            SetQualitySprite(image, "quality_team_", roundedLevel);
        }

        public void SetupQualityImageSmall(Image image, float roundedLevel)
        {
            SetQualitySprite(image, "quality_small_", roundedLevel);
        }

        private void SetQualitySprite(Image image, string prefix, float roundedLevel)
        {
            image.sprite = AssetsCache.GetSpriteByName(prefix + Quality(roundedLevel).ToString().ToLowerInvariant());
        }

        private PlayerQuality Quality(float roundedLevel)
        {
            return UserTeam.GetQualityForLevel(roundedLevel);
        }
    }
}
