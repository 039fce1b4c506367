using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Audio;
using Alsanor.RoadToGlory.Persistance;


namespace Alsanor.RoadToGlory.Commands
{
	public class LoadAudioSettings : Command
	{
		[Inject]
		public IBaconStorage BaconStorage {get;set;}

		[Inject]
		public IAudioSettings AudioSettings {get;set;}

		/// <summary>
		/// Any stored value other than the off key, including a missing entry, counts as on, so
		/// both default to on.
		/// </summary>
		public override void Execute()
		{
			// load the music and sound settings from the bacon storage and set them to the audio settings
			AudioSettings.IsMusicOn = BaconStorage.LoadText (AudioSettingsKeys.MusicKey) != AudioSettingsKeys.OffKey;
			AudioSettings.IsSoundOn = BaconStorage.LoadText (AudioSettingsKeys.SoundKey) != AudioSettingsKeys.OffKey;
		}
	}
}
