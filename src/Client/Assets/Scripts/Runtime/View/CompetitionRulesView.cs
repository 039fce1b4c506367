using TMPro;
using Alsanor.RoadToGlory.Popup;

namespace Alsanor.RoadToGlory.View
{
    public class CompetitionRulesView : PopupView
    {
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI RulesLabel;
    }
}
