/*
 * Starts looping playback of the audio clip named background_loop through the injected audio
 * player.
 */
using Alsanor.RoadToGlory.Audio;

namespace Alsanor.RoadToGlory.Commands
{
	public class PlayBackgroundMusic : strange.extensions.command.impl.Command
	{
		[Inject]
		public IAudioPlayer AudioPlayer { get; set; }

		public override void Execute ()
		{
			AudioPlayer.PlayAudioLooped ("background_loop");
		}
	}
}
