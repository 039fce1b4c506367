/*
 * Carries the sponsor category, type and an optional success callback to the sign and cancel
 * commands.
 */
using System;

namespace Alsanor.RoadToGlory.Commands
{
    public class SponsorCommandVo
    {
        public string Category;
        public string Type;
        public Action OnSuccess;
    }
}
