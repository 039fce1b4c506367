/*
 * Footer bar that relays home, settings and help button clicks as C# events. Start attaches one
 * listener per button, and each listener checks for subscribers, so a click with none is ignored.
 * The red-dot images are shown or hidden by fading their alpha to 1 or 0 over 0.2 seconds with
 * DOTween, not by activating them. The highlight image is toggled by activating its game object.
 */
using System;
using DG.Tweening;
using Alsanor.RoadToGlory.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class NavigationFooter : MonoBehaviour
    {
        public event Action OnHomeClicked;
        public event Action OnSettingsClicked;
        public event Action OnHelpClicked;

        [SerializeField]
        private Image HomeRedDotNotification;
        /// <summary>
        /// This serialized button is the home button. Its clicks raise OnHomeClicked.
        /// </summary>
        [SerializeField]
        private Button Button;
        [SerializeField]
        private Button SettingsButton;
        [SerializeField]
        private Image SupportRedDotNotification;
        [SerializeField]
        private Button HelpButton;
        [SerializeField]
        private Image HighlightImage;

        public delegate void DashboardClick();

        public void Start()
        {
            Button.onClick.AddListener(() =>
            {
                if (OnHomeClicked != null)
                {
                    OnHomeClicked();
                }
            });

            SettingsButton.onClick.AddListener(() =>
            {
                if (OnSettingsClicked != null)
                {
                    OnSettingsClicked();
                }
            });

            HelpButton.onClick.AddListener(() =>
            {
                if (OnHelpClicked != null)
                {
                    OnHelpClicked();
                }
            });
        }

        public void UpdateSupportRedDotState(bool showDot)
        {
            // Only the alpha changes, so the dot's game object stays active. Each call starts a
            // new fade tween.
            SupportRedDotNotification.DOFade(showDot ? 1 : 0, 0.2f);
        }

        public void UpdateHomeRedDotState(bool showDot)
        {
            HomeRedDotNotification.DOFade(showDot ? 1 : 0, 0.2f);
        }

        public void UpdateHighlightState(bool showHighlight)
        {
            HighlightImage.gameObject.SetActive(showHighlight);
        }
    }
}
