using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI.Progression
{
    public class SeasonProgressionView : MediatorView
    {
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI DescriptionLabel;
        public TextMeshProUGUI PositionLabel;
        public TextMeshProUGUI LeagueLevelLabel;
        public GameObject PromotedMarker;
        public RewardListView RewardListView;
        public Button ContinueButton;
    }
}
