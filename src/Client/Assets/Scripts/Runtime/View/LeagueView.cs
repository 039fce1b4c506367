using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.View
{
    public class LeagueView : MediatorView
    {
        public TextMeshProUGUI PositionLabel;
        public RectTransform TableContainer;
        public Button RulesButton;
    }
}
