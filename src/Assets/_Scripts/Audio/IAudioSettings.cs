namespace Alsanor.RoadToGlory.Audio
{
    public interface IAudioSettings
    {
        bool IsMusicOn { get; set; }

        bool IsSoundOn { get; set; }
    }
}
