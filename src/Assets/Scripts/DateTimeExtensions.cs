using System;

/// <summary>
/// <see cref="DateTime"/> extensions.
/// </summary>
public static class DateTimeExtensions
{

    private static DateTime JANUARY_FIRST_1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static long ToUnixTimestamp(this DateTime d)
    {
        return (long) (d - JANUARY_FIRST_1970).TotalSeconds;
    }

    public static DateTime FromUnixTimestamp(double timestamp)
    {
        return JANUARY_FIRST_1970.AddSeconds(timestamp);
    }

    public static DateTime FromUnixTimestamp(long timestamp)
    {
        return JANUARY_FIRST_1970.AddSeconds(timestamp);
    }

    public static DateTime RoundDownToNearestSegment(this DateTime d, int segmentation)
    {
        DateTime roundedDown = d.Subtract(new TimeSpan(0, 0, d.Minute % segmentation, d.Second, d.Millisecond));
        return roundedDown;
    }

    /// <summary>
    /// Returns the absolute start time of the current date.
    /// </summary>
    /// <param name="dateTime">Date time.</param>
    /// <returns>The start.</returns>
    public static DateTime AbsoluteStart(this DateTime dateTime)
    {
        return dateTime.Date;
    }

    /// <summary>
    /// Returns the absolute end time (one tick before the next date starts) of the current date.
    /// </summary>
    /// <param name="dateTime">Date time.</param>
    /// <returns>The end.</returns>
    public static DateTime AbsoluteEnd(this DateTime dateTime)
    {
        DateTime start = AbsoluteStart(dateTime);
        return start.AddDays(1).AddTicks(-1);
    }
}
