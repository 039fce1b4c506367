/*
 * Drives a radial fill on the Image that must sit on the same object. Start sets it up as a
 * 360-degree fill from the top, starting empty. ChangeProgress then sets the fill to progress
 * divided by maxProgress, either at once or tweened over AnimationDuration.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    [RequireComponent(typeof(Image))]
    public class RadialProgressBar : MonoBehaviour
    {
        private Image _progressBar;
        public float AnimationDuration = 1.0f;

        private void Awake()
        {
            _progressBar = GetComponent<Image>();
        }

        private void Start()
        {
            InitializeProgressBarProperties();
        }

        private void InitializeProgressBarProperties()
        {
            _progressBar.type = Image.Type.Filled;
            _progressBar.fillMethod = Image.FillMethod.Radial360;
            _progressBar.fillOrigin = (int)Image.Origin360.Top;
            // A ChangeProgress call made before Start runs is overwritten by this reset to 0.
            _progressBar.fillAmount = 0;
        }

        public void ChangeProgress(float progress, float maxProgress, bool animate = false)
        {
            // A non-positive maximum leaves the fill untouched and avoids dividing by zero.
            if (maxProgress <= 0)
            {
                return;
            }

            // Stops any running fill tween first, so an older animation can't overwrite the new
            // target.
            DOTween.Kill(_progressBar, false);

            // For example, 3 of 4 gives 0.75.
            var targetAmount = progress / maxProgress;
            
            if (animate)
            {
                _progressBar.DOFillAmount(targetAmount, AnimationDuration);
            }
            else
            {
                _progressBar.fillAmount = targetAmount;
            }
        }
    }
}
