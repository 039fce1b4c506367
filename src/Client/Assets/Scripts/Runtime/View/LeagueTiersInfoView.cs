using TMPro;
using Alsanor.RoadToGlory.Popup;

namespace Alsanor.RoadToGlory.View
{
    public class LeagueTiersInfoView : PopupView
    {
        public TextMeshProUGUI TitleLabel;
        public LeagueTierInfoRow[] TierRows;
    }
}
