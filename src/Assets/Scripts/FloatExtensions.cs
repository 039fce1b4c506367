/*
 * Truncates toward zero at one decimal place through decimal, so 2.79f gives 2.7 and -2.79f gives
 * -2.7.
 */
using System;

public static class FloatExtensions
{
    public static float TruncateToFirstDecimal(this float value)
    {
        return (float)Math.Truncate((decimal)value * 10m) / 10;
    }
}
