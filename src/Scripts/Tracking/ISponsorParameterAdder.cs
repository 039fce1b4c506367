/*
 * Returns parameters for a SponsorConfig and an action string.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface ISponsorParameterAdder
    {
        Dictionary<string, object> AddParameters(SponsorConfig sponsor, string action);
    }
}
