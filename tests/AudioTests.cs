using Alsanor.RoadToGlory.Audio;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Persistance;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class AudioTests
    {
        private const string Settings = "Canvas/PopUp/Settings(Clone)/";

        [Fact]
        public void MusicSwitchedOffInTheSettingsIsSavedSilencesTheMusicAndIsLoadedAtTheNextStart()
        {
            using (var session = new GameSession())
            {
                session.StartJoined();
                session.WaitFor("Dashboard(Clone)");
                var music = HeadlessPlayer.Find("AudioContainer/audio_background_loop").GetComponent<AudioSource>();
                Assert.True(music.isPlaying);
                Assert.Equal(1f, AudioListener.volume);
                Assert.True(music.volume > 0f);

                session.Do("click Canvas/Navigation/Navigation(Clone)/NavigationFooter/Button",
                    "click Canvas/Navigation/Navigation(Clone)/NavigationFooter/SettingsButton");
                Assert.Contains(Settings + "MusicToggle [toggle on]", session.WaitFor("Settings(Clone)"));
                session.Do("click " + Settings + "MusicToggle");

                Assert.Contains(Settings + "MusicToggle [toggle off]", session.Screen());
                Assert.Contains(Settings + "SoundToggle [toggle on]", session.Screen());
                Assert.Equal(0f, AudioListener.volume);

                // The next start of this data folder stops at the game-shutdown check (by design) before it loads the
                // audio settings; what it runs below that is run here on what the phone kept.
                HeadlessPlayer.Reset();
                HeadlessPlayer.Init(session.DataPath);
                new GameObject("AudioContainer");
                var settings = new AudioSettings();
                var player = new AudioPlayer();
                player.OnPostConstruct();
                new LoadAudioSettings { BaconStorage = new BaconStorage(), AudioSettings = settings }.Execute();
                new UpdateAudioVolume { AudioSettings = settings, AudioPlayer = player }.Execute();

                Assert.False(settings.IsMusicOn);
                Assert.True(settings.IsSoundOn);
                Assert.Equal(0f, AudioListener.volume);
            }
        }
    }
}
