using TMPro;
using Alsanor.RoadToGlory.Popup;

namespace Alsanor.RoadToGlory.UI
{
    public class SpecialAbilityInformationView : PopupView
    {
        public TextMeshProUGUI NameLabel;
        public TextMeshProUGUI DescriptionLabel;
    }
}
