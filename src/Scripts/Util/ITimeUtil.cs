/*
 * Converts between DateTime and Unix time held as a long or a double, and formats times as
 * strings. It also exposes CurrentTime next to SetCurrentServerTime, which takes a double.
 */
using System;

namespace Alsanor.RoadToGlory.Util
{
    public interface ITimeUtil
    {
        void SetCurrentServerTime(double serverTime);
        string FormattedTime(DateTime startDateTime, DateTime endDateTime);
        string FormattedTime(DateTime startDateTime);
        DateTime CurrentTime { get; }
        long ConvertDateTimeToUnixTime(DateTime dateTime);
        DateTime ConvertUnixTimeToDateTime(double unixTime);
        DateTime ConvertUnixTimeToDateTime(long unixTime);
        bool IsInFuture(DateTime matchDate, TimeSpan maximum);
    }
}
