using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Util
{
    public class SchedulingUtil : ISchedulingUtil
    {
        [Inject]
        public IMatchScheduleFacade MatchScheduleFacade { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        private List<MatchSchedule> Schedules
        {
            get
            {
                var provider = MatchScheduleFacade == null ? null : MatchScheduleFacade.MatchProvider;
                var schedules = provider == null ? null : provider.GetSchedules();
                return schedules == null ? new List<MatchSchedule>() : schedules.OrderBy(s => s.matchDate).ToList();
            }
        }

        public DateTime GetFreeTimeSlot(DateTime desiredDate)
        {
            var threshold = TimeSpan.FromSeconds(Constants.PRACTICE_MATCH_TIME_THRESHOLD > 0 ? Constants.PRACTICE_MATCH_TIME_THRESHOLD : Constants.LIVE_MATCH_DURATION_IN_SECONDS);
            var shift = Constants.PRACTICE_MATCH_TIME_SHIFT > 0 ? TimeSpan.FromSeconds(Constants.PRACTICE_MATCH_TIME_SHIFT) : threshold;
            var schedules = Schedules;
            var slot = desiredDate;
            bool moved = true;
            while (moved)
            {
                moved = false;
                foreach (var schedule in schedules)
                {
                    if ((schedule.matchDate - slot).Duration() < threshold)
                    {
                        slot = slot + shift;
                        moved = true;
                    }
                }
            }
            return slot;
        }

        public DateTime GetFreeTimeSlotAfterCooldown(float cooldown)
        {
            return GetFreeTimeSlot(TimeUtil.CurrentTime.AddSeconds(cooldown));
        }

        public DateTime GetLastPlayedGameTime()
        {
            var now = TimeUtil.CurrentTime;
            var last = Schedules.LastOrDefault(s => s.isPlayed || s.matchDate <= now);
            return last == null ? now : last.matchDate;
        }

        public DateTime GetNextGameTime()
        {
            var now = TimeUtil.CurrentTime;
            var next = Schedules.FirstOrDefault(s => !s.isPlayed && s.matchDate > now);
            return next == null ? now : next.matchDate;
        }

        public List<MatchSchedule> GetAllMatchesFromLastPlayedGameTo(MatchSchedule target)
        {
            var last = GetLastPlayedGameTime();
            var result = Schedules.Where(s => !s.isPlayed && s.matchDate > last && s.matchDate <= target.matchDate && s != target).ToList();
            result.Add(target);
            return result;
        }
    }
}
