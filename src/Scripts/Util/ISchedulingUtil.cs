/*
 * Returns DateTime slots from a desired date or a float cooldown, plus last and next game times,
 * and lists MatchSchedule entries up to a target.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Util
{
    public interface ISchedulingUtil
    {
        DateTime GetFreeTimeSlot(DateTime desiredDate);
        DateTime GetFreeTimeSlotAfterCooldown(float cooldown);
        DateTime GetLastPlayedGameTime();
        DateTime GetNextGameTime();
        List<MatchSchedule> GetAllMatchesFromLastPlayedGameTo(MatchSchedule target);
    }
}
