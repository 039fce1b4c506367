/*
 * Read-only view of the user's cup state: round counts, participation and progress flags, the list
 * of cup matches, and a lookup from a schedule to its round.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models {
    public interface ICupsModel {
        int MaxCupRound { get; }
        bool IsUserChampion { get; }
        bool IsUserStillProgressing { get; }
        bool IsUserParticipatingCup { get; }
        int CurrentRound { get; }
        List<MatchSchedule> CupMatches { get; }

        int GetCupRoundForSchedule(MatchSchedule schedule);
    }
}
