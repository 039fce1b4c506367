using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class TwinProgressBar : MonoBehaviour
    {
        private const float Duration = 0.7f;

        [SerializeField] private Image startProgress;
        [SerializeField] private Image destinationProgress;

        private bool _isAnimatedFirstTime = true;
        
        /// <summary>
        /// Change the progress.
        /// </summary>
        /// <param name="start">
        /// The progress to start from.
        /// </param>
        /// <param name="destination">
        /// The progress where you want to go.
        /// </param>
        /// <param name="startColor">
        /// Start image color.
        /// </param>
        /// <param name="destinationColor">
        /// Destination image color.
        /// </param>
        /// <param name="shouldAnimate">
        /// Should the transition be animated?
        /// </param>
        public void ChangeProgress(float start, float destination, Color32 startColor, Color32 destinationColor, bool shouldAnimate = true)
        {
            startProgress.color = startColor;
            destinationProgress.color = destinationColor;
            
            ChangeProgress(start, destination, shouldAnimate);
        }

        /// <summary>
        /// Change the progress.
        /// </summary>
        /// <param name="start">
        /// The progress to start from.
        /// </param>
        /// <param name="destination">
        /// The progress where you want to go.
        /// </param>
        /// <param name="shouldAnimate">
        /// Should the transition be animated?
        /// </param>
        public void ChangeProgress(float start, float destination, bool shouldAnimate = true)
        {
            DOTween.Kill(destinationProgress, false);
            
            start = Mathf.Max(0, Mathf.Min(1, start));
            destination = Mathf.Max(0, Mathf.Min(1, destination));

            startProgress.fillAmount = start;

            if (shouldAnimate)
            {
                if (_isAnimatedFirstTime)
                {
                    destinationProgress.fillAmount = start;
                    _isAnimatedFirstTime = false;
                }

                destinationProgress.DOFillAmount(destination, Duration);
            }
            else
            {
                destinationProgress.fillAmount = destination;
            }
        }

        public void OnDisable()
        {
            _isAnimatedFirstTime = true;
        }
    }
}
