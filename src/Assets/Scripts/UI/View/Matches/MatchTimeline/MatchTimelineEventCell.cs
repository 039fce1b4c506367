/*
 * Shows one timeline row with a text, a minute string and an icon; Setup overwrites all three, so
 * a reused pooled cell shows only the new event's values.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.View
{
    public class MatchTimelineEventCell : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textLabel;
        [SerializeField] private TextMeshProUGUI minuteLabel;
        [SerializeField] private Image icon;

        public void OnValidate()
        {
        }

        public void Setup(string text, string minute, Sprite sprite)
        {
            textLabel.text = text;
            minuteLabel.text = minute;
            icon.sprite = sprite;
        }
    }
}
