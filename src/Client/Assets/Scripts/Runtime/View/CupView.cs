using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.View
{
    public class CupView : MediatorView
    {
        public TextMeshProUGUI CupStateLabel;
        public RectTransform TableContainer;
        public Button RulesButton;
    }
}
