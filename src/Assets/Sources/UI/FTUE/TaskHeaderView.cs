using TMPro;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
    public class TaskHeaderView : MediatorView
    {
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI DescriptionLabel;
    }
}
