/*
 * Exposes read-only UtcNow and Now, so callers read the clock through an interface.
 */
using System;

namespace Alsanor.RoadToGlory.Util
{
    public interface ISystemTime
    {
        DateTime UtcNow { get; }
        DateTime Now { get; }
    }
}
