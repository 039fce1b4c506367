using TMPro;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public class PlayerInfoBoxView : MonoBehaviour
    {
        public TextMeshProUGUI PlayerNameLabel;
        public PlayerPosition PlayerPosition;
        public RatingQualityView RatingQualityView;
        public ConditionElement ConditionElement;
        public RectTransform ConditionExplanationContainer;
        public TextMeshProUGUI ConditionExplanationLabel;
    }
}
