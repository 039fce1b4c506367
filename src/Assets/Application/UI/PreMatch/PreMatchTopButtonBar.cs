/*
 * A three-button tab bar with a highlight that slides under the chosen button. Start wires each
 * assigned button to its index (0 mark, 1 tempo, 2 tackling) and sends the highlight to index 0. A
 * click raises OnButtonClick and then calls MoveHighlightToIndex. That method records the start
 * and target x positions, and Update eases the highlight between them over DURATION seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{
    public class PreMatchTopButtonBar : MonoBehaviour
    {
        [SerializeField] public Button markButton;
        [SerializeField] public Button tempoButton;
        [SerializeField] public Button tacklingButton;
        [SerializeField] public Image highlight;

        [SerializeField] public TextMeshProUGUI markLabel;
        [SerializeField] public TextMeshProUGUI tempoLabel;
        [SerializeField] public TextMeshProUGUI tacklingLabel;

        public delegate void TopBarButtonClick(int index);
        public event TopBarButtonClick OnButtonClick;

        /// <summary>
        /// Slide state: set by MoveHighlightToIndex and read every frame by Update.
        /// </summary>
        private bool animate;
        private float startTime;
        private float animateStart;
        private float animateDestination;
        private static float DURATION = 0.2f;
        
        void Start()
        {
            SetupButtonListeners();
            MoveHighlightToIndex(0);
        }

        void Update()
        {
            if (animate)
            {
                float currentTime = Time.time - startTime;
                // For example, 0.1 s after the start, 0.1 / 0.2 gives 0.5, and SmoothStep puts the
                // highlight halfway.
                float lerpPosition = currentTime / DURATION;
                float xPos = animateDestination;

                // Once the slide has run its full duration, xPos stays at the destination, so the
                // highlight lands exactly on it and the animation stops.
                if (lerpPosition >= 1)
                {
                    animate = false;
                }
                else
                {
                    xPos = Mathf.SmoothStep(animateStart, animateDestination, lerpPosition);
                }
                // Only x changes; the current y and z are kept.
                highlight.transform.localPosition = new Vector3(xPos, highlight.transform.localPosition.y, highlight
                                                                    .transform.localPosition.z);
            }
        }

        public void MoveHighlightToIndex(int index)
        {
            switch (index)
            {
                case 0:
                    // The x values are used directly, so the highlight lines up only when it
                    // shares a parent space with the buttons.
                    animateDestination = markButton.transform.localPosition.x;
                    break;
                case 1:
                    animateDestination = tempoButton.transform.localPosition.x;
                    break;
                case 2:
                    animateDestination = tacklingButton.transform.localPosition.x;
                    break;
                // An unknown index keeps the previous destination but still restarts the slide
                // from the current position.
                default:
                    break;
            }

            animateStart = highlight.transform.localPosition.x;
            animate      = true;
            startTime    = Time.time;
        }

        private void SetupButtonListeners()
        {
            // A button left unassigned simply gets no listener.
            if (markButton != null)
            {
                markButton.onClick.AddListener(() => {
                    DispatchButtonClick(0);
                });
            }

            if (tempoButton != null)
            {
                tempoButton.onClick.AddListener(() => {
                    DispatchButtonClick(1);
                });
            }

            if (tacklingButton != null)
            {
                tacklingButton.onClick.AddListener(() => {
                    DispatchButtonClick(2);
                });
            }
        }

        private void DispatchButtonClick(int buttonID)
        {
            // With no subscriber, a click neither raises the event nor moves the highlight.
            if (OnButtonClick != null)
            {
                // Listeners run before the highlight starts to move.
                OnButtonClick(buttonID);
                MoveHighlightToIndex(buttonID);
            }
        }
    }
}
