using TMPro;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI.Transfer
{
    public class NotificationBannerView : MediatorView
    {
        public Button BannerButton;
        public TextMeshProUGUI MessageLabel;
    }
}
