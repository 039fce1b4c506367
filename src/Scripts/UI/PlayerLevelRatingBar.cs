using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class PlayerLevelRatingBar : MonoBehaviour
    {
        public Image LevelBar;
        public Image GainBar;
        public TextMeshProUGUI LevelLabel;

        public void SetLevel(float level, float levelAfterGain, bool animate)
        {
            LevelLabel.text = Mathf.Floor(levelAfterGain).ToString("0");
            float levelFill = level - Mathf.Floor(level);
            float gainFill = Mathf.Floor(levelAfterGain) > Mathf.Floor(level) ? 1f : levelAfterGain - Mathf.Floor(levelAfterGain);
            LevelBar.fillAmount = levelFill;
            GainBar.DOKill();
            if (animate)
            {
                GainBar.fillAmount = levelFill;
                GainBar.DOFillAmount(gainFill, 0.5f);
            }
            else
            {
                GainBar.fillAmount = gainFill;
            }
        }
    }
}
