using Alsanor.RoadToGlory.Audio;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class SettingsMediator : Mediator<SettingsView>
    {
        [Inject]
        public IAudioSettings AudioSettings { get; set; }

        [Inject]
        public AudioSettingsChangedSignal AudioSettingsChangedSignal { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnRegister()
        {
            view.MusicToggle.onValueChanged.AddListener(OnMusicChanged);
            view.SoundToggle.onValueChanged.AddListener(OnSoundChanged);
            view.CloseButton.onClick.AddListener(OnCloseClicked);
        }

        public override void OnRemove()
        {
            view.MusicToggle.onValueChanged.RemoveListener(OnMusicChanged);
            view.SoundToggle.onValueChanged.RemoveListener(OnSoundChanged);
            view.CloseButton.onClick.RemoveListener(OnCloseClicked);
            base.OnRemove();
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            view.Title.text = localization.GetText("settings_header");
            view.MusicLabel.text = localization.GetText("settings_music");
            view.SoundLabel.text = localization.GetText("settings_sound");
            view.CloseButton.GetLabel().text = localization.GetText("button_close");
            view.MusicToggle.SetIsOnWithoutNotify(AudioSettings.IsMusicOn);
            view.SoundToggle.SetIsOnWithoutNotify(AudioSettings.IsSoundOn);
        }

        private void OnMusicChanged(bool isOn)
        {
            AudioSettings.IsMusicOn = isOn;
            AudioSettingsChangedSignal.Dispatch();
        }

        private void OnSoundChanged(bool isOn)
        {
            AudioSettings.IsSoundOn = isOn;
            AudioSettingsChangedSignal.Dispatch();
        }

        private void OnCloseClicked()
        {
            ViewManager.CloseView(this, null, CloseType.Cancel);
        }
    }
}
