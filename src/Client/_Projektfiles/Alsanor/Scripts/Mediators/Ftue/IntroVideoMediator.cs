/*
 * Plays the first-run intro video as a popup and lets the player skip it with two taps on a
 * full-screen button. OnViewWillAppear hooks the video error and end events and the button, starts
 * playback and logs a funnel step; OnViewWillDisappear removes the same handlers. The first tap
 * fades in a skip label and arms _waitingForSecondTap, and callbacks handed to ReminderUtil later
 * fade the label out and disarm it. A tap while armed stops the video. Every exit path (error,
 * end, skip) goes through Close, which logs the last funnel step and closes the view.
 */
using DG.Tweening;
using UnityEngine;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.UI.Ftue
{
    public class IntroVideoMediator : Mediator<IntroVideoView>, ITickable
    {
        /// <summary>
        /// Target alpha of the skip label when shown; the times below are handed to DOFade and
        /// ReminderUtil as durations.
        /// </summary>
        private const float TextFadedInAlpha = 0.6f;
        private const float FadeInTime = 0.1f;
        private const float WaitTillFadeOutTime = 3f;
        private const float FadeOutTime = 1f;

        /// <summary>
        /// True while a tap should skip the video; set by the first tap and cleared by the reminder
        /// chain in OnFullScreenButtonClicked.
        /// </summary>
        private bool _waitingForSecondTap;

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        [Inject]
        public IReminderUtil ReminderUtil { get; set; }

        [Inject]
        public ICachedTextOutlineHelper CachedTextOutlineHelper { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            view.MediaPlayerControl.OnVideoError += OnVideoError;
            view.MediaPlayerControl.Play();
            view.FullScreenButton.onClick.AddListener(OnFullScreenButtonClicked);
            view.MediaPlayerControl.OnEnd += OnVideoEnded;
            CachedTextOutlineHelper.SetLabelOutlineColorCached(view.SkipLabel, OutlineWidth.Medium, Color.black);
            TrackingService.TrackFunnel("004_intro_video_started", null);
        }

        public override void UpdateLocalization()
        {
            view.SkipLabel.text = LocalizationService.GetText("intro_skip_button");
        }

        private void OnVideoError(MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode, MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra)
        {
            Debug.LogWarning(string.Format("Failed to play video, errorCode: {0},  extraErrorCode: {1}", errorCode, errorCodeExtra));
            Close();
        }

        private void OnFullScreenButtonClicked()
        {
            // A tap while armed skips; otherwise this tap arms the flag and starts the
            // show-then-hide cycle.
            if (_waitingForSecondTap)
            {
                SkipVideo();
                return;
            }

            _waitingForSecondTap = true;
            TrackingService.TrackFunnel("005_intro_video_skip_visible", null);
            view.SkipLabel.DOFade(TextFadedInAlpha, FadeInTime);
            SetWaitingForSecondTapAfterTime(FadeInTime, true);
            // After WaitTillFadeOutTime the label fades out over FadeOutTime, and the flag is
            // cleared once that time has passed, so with these values a second tap within about 4
            // seconds of the first skips the video.
            ReminderUtil.SetReminder(WaitTillFadeOutTime, tickable =>
            {
                view.SkipLabel.DOFade(0f, FadeOutTime);
                SetWaitingForSecondTapAfterTime(FadeOutTime, false);
            });
        }

        private void SetWaitingForSecondTapAfterTime(float time, bool enabled)
        {
            ReminderUtil.SetReminder(time, tickable => _waitingForSecondTap = enabled);
        }

        private void SkipVideo()
        {
            view.MediaPlayerControl.Stop();
            TrackingService.TrackFunnel("006_intro_video_skipped", null);
            Close();
        }

        private void OnVideoEnded()
        {
            Close();
        }

        private void Close()
        {
            // Logged on every close, so a skip logs 006 and then 007.
            TrackingService.TrackFunnel("007_intro_video_end", null);
            ViewManager.CloseView(this);
        }

        public override void OnViewWillDisappear()
        {
            // Undoes each subscription made in OnViewWillAppear; any handler left here would keep
            // the view's events calling this mediator after it closes.
            view.FullScreenButton.onClick.RemoveListener(OnFullScreenButtonClicked);
            view.MediaPlayerControl.OnEnd -= OnVideoEnded;
            view.MediaPlayerControl.OnVideoError -= OnVideoError;
        }

        public void Tick(float delta, float totalDuration = 0f)
        {
        }
    }
}
