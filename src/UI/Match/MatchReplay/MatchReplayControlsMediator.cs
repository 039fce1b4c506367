/*
 * Connects the replay view's restart, play/pause and fast-forward buttons to two callbacks. It
 * tracks whether playback runs and a speed modifier of 1 or 2. Every change reports a speed
 * through OnChangeSpeedClicked: the modifier while playing, 0 while paused. Listeners are attached
 * when the view appears and removed when it disappears, and appearing also resets to paused at
 * normal speed.
 */
using System;

namespace Alsanor.RoadToGlory.UI.Matches.PostMatch
{
    using Strange.Mediators;

    public class MatchReplayControlsMediator : Mediator<MatchReplayControlsView>
    {
        /// <summary>
        /// Both callbacks start as empty lambdas, so they can be called before anything is
        /// assigned.
        /// </summary>
        public Action<int> OnChangeSpeedClicked = speed => {};
        public Action OnRestartClicked = () => {};

        private int _currentSpeedMofifier;
        private bool _isPlaying;

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            
            Reset();

            // Removing before adding keeps repeated appearances from stacking duplicate listeners.
            view.Restart.onClick.RemoveListener(HandleRestartClicked);
            view.Restart.onClick.AddListener(HandleRestartClicked);

            view.StartPause.onClick.RemoveListener(HandleStartPauseClicked);
            view.StartPause.onClick.AddListener(HandleStartPauseClicked);

            view.FastForward.onClick.RemoveListener(HandleFastForwardClicked);
            view.FastForward.onClick.AddListener(HandleFastForwardClicked);
        }

        private void Reset()
        {
            _currentSpeedMofifier = 1;
            _isPlaying = false;
            // Reset always reports 0 here because playback was just set to paused.
            DispatchSpeedChange();
            UpdateStartStopLabel();
            UpdateFastForwardLabel();
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();

            view.Restart.onClick.RemoveListener(HandleRestartClicked);
            view.StartPause.onClick.RemoveListener(HandleStartPauseClicked);
            view.FastForward.onClick.RemoveListener(HandleFastForwardClicked);
        }

        /// <summary>
        /// Sets the play state from outside without toggling it, then refreshes the icon and
        /// reports the speed.
        /// </summary>
        public void UpdatePlay(bool value)
        {
            _isPlaying = value;

            UpdateStartStopLabel();

            DispatchSpeedChange();
        }
        
        private void HandleFastForwardClicked()
        {
            // Toggles between 1 and 2; any other value returns to 1.
            if (_currentSpeedMofifier == 1)
            {
                _currentSpeedMofifier = 2;
            }
            else
            {
                _currentSpeedMofifier = 1;
            }

            UpdateFastForwardLabel();

            DispatchSpeedChange();
        }

        private void UpdateFastForwardLabel()
        {
            view.IconSlow.gameObject.SetActive(_currentSpeedMofifier <= 1);
            view.IconFast.gameObject.SetActive(_currentSpeedMofifier > 1);
        }

        private void DispatchSpeedChange()
        {
            // For example, playing at modifier 2 reports 2, and pausing reports 0 whatever the
            // modifier.
            OnChangeSpeedClicked(_isPlaying
                ? _currentSpeedMofifier
                : 0);
        }

        private void HandleStartPauseClicked()
        {
            _isPlaying = !_isPlaying;

            UpdateStartStopLabel();

            DispatchSpeedChange();
        }

        private void UpdateStartStopLabel()
        {
            view.PauseIconContainer.gameObject.SetActive(_isPlaying);
            view.IconPlay.gameObject.SetActive(!_isPlaying);
        }

        private void HandleRestartClicked()
        {
            // The reset reports speed 0 before OnRestartClicked is invoked.
            Reset();
            OnRestartClicked();
        }
    }
}
