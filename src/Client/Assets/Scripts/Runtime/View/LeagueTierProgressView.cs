using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.View
{
    public class LeagueTierProgressView : MonoBehaviour
    {
        public TextMeshProUGUI TierLabel;
        public TextMeshProUGUI ProgressLabel;
        public Image ProgressBar;

        public void UpdateWithData(int tier, int progressInTier, int levelsInTier, int tierCount)
        {
            TierLabel.text = tier + "/" + tierCount;
            ProgressLabel.text = progressInTier + "/" + levelsInTier;
            ProgressBar.fillAmount = levelsInTier > 0 ? Mathf.Clamp01((float)progressInTier / levelsInTier) : 0f;
        }
    }
}
