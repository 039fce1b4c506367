using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.Popup
{
    public class PopupView : MediatorView
    {
        public Button CloseButton;
    }
}
