using Alsanor.RoadToGlory.Mediators;
using TMPro;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.View
{
    public class SettingsView : MediatorView
    {
        public TextMeshProUGUI Title;
        public TextMeshProUGUI MusicLabel;
        public Toggle MusicToggle;
        public TextMeshProUGUI SoundLabel;
        public Toggle SoundToggle;
        public Button CloseButton;
    }
}
