using Alsanor.RoadToGlory.Mediators;
using TMPro;

namespace Alsanor.RoadToGlory.View
{
    public class LoadingScreenView : MediatorView
    {
        public TextMeshProUGUI LoadingLabel;
    }
}
