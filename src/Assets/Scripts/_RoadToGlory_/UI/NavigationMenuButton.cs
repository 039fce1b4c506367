/*
 * Navigation button that reports clicks with its lock type and shows lock, highlight and red-dot
 * states. Start attaches the click listener and resets the button to unlocked, so state is set
 * later through UpdateLockState. The red dot fades its alpha with DOTween, while the overlay,
 * highlight and helper view are toggled by activating their objects.
 */
using UnityEngine.UI;
using UnityEngine;
using Alsanor.RoadToGlory.View;
using DG.Tweening;
using TMPro;
using Alsanor.RoadToGlory.Ftue;

namespace Alsanor.RoadToGlory.UI
{
    public class NavigationMenuButton : MonoBehaviour
    {
        /// <summary>
        /// Inside this class, DashboardClick resolves to the nested delegate below, which takes a
        /// TaskLockType. It does not resolve to the parameterless one in NavigationFooter.
        /// </summary>
        public DashboardClick OnClick;
        public TaskLockType LockType;
        [SerializeField]
        public ViewType ViewType;
        [SerializeField]
        private Image redDotImage;
        [SerializeField]
        private Image cellBackground;
        [SerializeField]
        private GameObject lockedOverlay;
        [SerializeField]
        private TextMeshProUGUI buttonLabel;
        [SerializeField]
        private TextMeshProUGUI dotMessage;
        [SerializeField]
        private Button button;
        [SerializeField]
        private GameObject curentViewHighlight;
        [SerializeField]
        private Image icon;
        [SerializeField]
        private GameObject helperView;
        private bool _locked;

        public delegate void DashboardClick(TaskLockType lockType);

        private void Start()
        {            
            // The click reports LockType, not ViewType, so subscribers receive the lock category
            // of the pressed button.
            button.onClick.AddListener(() =>
            {
                if (OnClick != null)
                {
                    OnClick(LockType);
                }
            });
            _locked = false; // defaults to unlocked. Unexpected behaviour if this flag is set by code, use UpdateLockState instead.
            UpdateLockState(_locked);
        }

        public void SetHighlightStatus(bool show)
        {
            curentViewHighlight.gameObject.SetActive(show);
            // Highlighted buttons use white text. Others use the gray UI constant for the label
            // and red for the dot message.
            buttonLabel.color = show ? Color.white : Constants.UI_TEXT_GRAY;
            dotMessage.color = show ? Color.white : Color.red;
        }

        public void UpdateButtonLabel(string text)
        {
            buttonLabel.text = text;
        }

        public void UpdateLockState(bool isLocked, string message = "")
        {
            _locked = isLocked;
            lockedOverlay.SetActive(isLocked);

            // cellBackground is optional. When it is present, a locked button uses the disabled
            // colour and an unlocked one uses white.
            if (cellBackground != null)
            {
                cellBackground.color = _locked ? Constants.COLOR_DISABLED_NAV_BUTTON : Color.white;
            }
        }

        public void UpdateRedDotState(bool showDot, string message = "", bool displayHelper = false)
        {
            redDotImage.DOFade(showDot ? 1 : 0, 0.2f);
            // dotMessage is optional here, but helperView is required below, and a missing
            // helperView throws.
            if (dotMessage != null)
            {
                dotMessage.text = message;
            }
            helperView.SetActive(displayHelper);
        }
    }
}
