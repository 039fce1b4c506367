/*
 * Sets the global audio volume from the music setting.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Audio;

namespace Alsanor.RoadToGlory.Commands
{
    public class UpdateAudioVolume : Command
    {
        [Inject]
        public IAudioSettings AudioSettings { get; set; }

        [Inject]
        public IAudioPlayer AudioPlayer { get; set; }
        
        public override void Execute()
        {
            // The volume is either full or silent: 1 when music is on, 0 when it is off.
            var volume = AudioSettings.IsMusicOn ? 1 : 0;
            AudioPlayer.SetGlobalVolume(volume);
        }
    }
}
