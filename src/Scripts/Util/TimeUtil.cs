using System;

namespace Alsanor.RoadToGlory.Util
{
    // The game's clock: the device's UTC time, moved by the offset to the server's time when the backend tells it.
    public class TimeUtil : ITimeUtil
    {
        TimeSpan _serverOffset = TimeSpan.Zero;

        [Inject]
        public ISystemTime SystemTime { get; set; }

        public DateTime CurrentTime
        {
            get { return SystemTime.UtcNow + _serverOffset; }
        }

        public void SetCurrentServerTime(double serverTime)
        {
            _serverOffset = ConvertUnixTimeToDateTime(serverTime) - SystemTime.UtcNow;
        }

        public string FormattedTime(DateTime startDateTime, DateTime endDateTime)
        {
            var span = endDateTime - startDateTime;
            if (span < TimeSpan.Zero)
            {
                span = TimeSpan.Zero;
            }
            return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)span.TotalHours, span.Minutes, span.Seconds);
        }

        public string FormattedTime(DateTime startDateTime)
        {
            return FormattedTime(CurrentTime, startDateTime);
        }

        public long ConvertDateTimeToUnixTime(DateTime dateTime)
        {
            return (dateTime.Kind == DateTimeKind.Local ? dateTime.ToUniversalTime() : dateTime).ToUnixTimestamp();
        }

        public DateTime ConvertUnixTimeToDateTime(double unixTime)
        {
            return DateTimeExtensions.FromUnixTimestamp(unixTime);
        }

        public DateTime ConvertUnixTimeToDateTime(long unixTime)
        {
            return DateTimeExtensions.FromUnixTimestamp(unixTime);
        }

        public bool IsInFuture(DateTime matchDate, TimeSpan maximum)
        {
            var remaining = matchDate - CurrentTime;
            return remaining > TimeSpan.Zero && remaining <= maximum;
        }
    }
}
