/*
 * View holding the video player, the full-screen tap button and the skip label that
 * IntroVideoMediator drives.
 */
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI.Ftue
{
    public class IntroVideoView : Alsanor.RoadToGlory.Mediators.MediatorView
    {
        public MediaPlayerCtrl MediaPlayerControl;
        public Button FullScreenButton;
        public TextMeshProUGUI SkipLabel;

        public void OnValidate()
        {
        }
    }
}
