/*
 * Holds Inspector-assigned references for three display areas: a result area (background, score
 * and result text), a versus area, and an action area (icon and label). It has no logic of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI.Matches.MatchList
{
    public class MatchStateIndicator : MonoBehaviour
    {
        [Header("Result")]
        public Image Background;
        [Header("Result")] public RectTransform ScoreResultContainer;
        public TMPro.TextMeshProUGUI ScoreLabel;
        public TMPro.TextMeshProUGUI ResultLabel;
        
        [Header("Versus")] public RectTransform VersusContainer;
        
        [Header("Action")] public RectTransform ActionContainer;
        public Image ActionIcon;
        public TMPro.TextMeshProUGUI ActionLabel;
    }
}
