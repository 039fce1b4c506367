using Alsanor.RoadToGlory.Mediators;
using TMPro;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.View
{
    public class AppRatingView : MediatorView
    {
        public TextMeshProUGUI Title;
        public TextMeshProUGUI Message;
        public Button YesButton;
        public Button NoButton;
        public Button LaterButton;
    }
}
