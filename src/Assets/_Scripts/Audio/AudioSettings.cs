namespace Alsanor.RoadToGlory.Audio
{
    public class AudioSettings : IAudioSettings
    {
        public bool IsMusicOn { get; set; }
        public bool IsSoundOn { get; set; }
    }

    public static class AudioSettingsKeys
    {
        public static string MusicKey = "IsMusicOn";
        public static string SoundKey = "IsSoundOn";
		public static string OffKey = "Off";
		public static string OnKey = "On";
    }
}
