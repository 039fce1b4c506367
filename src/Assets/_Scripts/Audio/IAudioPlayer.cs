namespace Alsanor.RoadToGlory.Audio
{
    public interface IAudioPlayer
    {
        void PlayAudioLooped(string audioName);

        void SetGlobalVolume(float volume);
    }
}
