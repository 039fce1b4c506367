/*
 * Writes the current sound and music switches to persistent storage. Each switch gets its own key
 * holding either the on or the off marker string, so each setting can be read back on its own.
 */
using Alsanor.RoadToGlory.Audio;
using Alsanor.RoadToGlory.Persistance;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands {
	public class SaveAudioSettings : Command {
		[Inject]
		public IAudioSettings AudioSettings
		{
			get;
			set;
		}

		[Inject]
		public IBaconStorage BaconStorage {
			get;
			set;
		}

		[Inject]
		public IAudioPlayer AudioPlayer {
			get;
			set;
		}

		public override void Execute() {
			BaconStorage.SaveText(AudioSettingsKeys.SoundKey, AudioSettings.IsSoundOn ? AudioSettingsKeys.OnKey : AudioSettingsKeys.OffKey, true);
			BaconStorage.SaveText(AudioSettingsKeys.MusicKey, AudioSettings.IsMusicOn ? AudioSettingsKeys.OnKey : AudioSettingsKeys.OffKey, true);
		}
	}
}
