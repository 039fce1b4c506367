/*
 * Amateur matches keyed by Ftue.TaskType, with a viewed flag for each task that can be loaded from
 * persisted state.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models {
    public interface IAmateurLeagueModel
    {
        Dictionary<Ftue.TaskType, AmateurMatchData> Matches { get; set; }
        bool HasViewedMatchForTask(Ftue.TaskType task);
        void SetMatchForTaskViewed(Ftue.TaskType task);
        void LoadPersistedViewedState();
    }
}
