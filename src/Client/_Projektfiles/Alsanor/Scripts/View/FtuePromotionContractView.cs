using TMPro;
using UnityEngine.UI;
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.View
{
    public class FtuePromotionContractView : Alsanor.RoadToGlory.Mediators.MediatorView
    {
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI BodyLabel;
        public RewardListView RewardListView;
        public Button SignButton;
    }
}
