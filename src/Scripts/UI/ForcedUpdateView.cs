using Alsanor.RoadToGlory.Mediators;
using TMPro;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.View
{
    public class ForcedUpdateView : MediatorView
    {
        public TextMeshProUGUI Title;
        public TextMeshProUGUI Message;
        public Button UpdateButton;
    }
}
