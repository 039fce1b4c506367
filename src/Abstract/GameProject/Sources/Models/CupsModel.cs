/*
 * Answers cup questions from the player's scheduled cup matches: the current round, whether a
 * match is still pending and whether the player has won the cup. Every query rebuilds the match
 * list through SortedCupMatches. That method fetches the cup schedules, orders them by match date
 * and keeps only the latest run of consecutive rounds. The public properties then inspect either
 * the last match or the last five matches of that run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsanor.RoadToGlory.Models {
    public class CupsModel : ICupsModel {
        [Inject]
        public IMatchScheduleFacade MatchScheduleFacade { get; set; }

        /// <summary>
        /// A full cup run is five rounds, and IsUserChampion checks for this many trailing wins.
        /// </summary>
        public int MaxCupRound {
            get {
                return 5;
            }
        }

        public int GetCupRoundForSchedule (MatchSchedule schedule) {
            return schedule.GetAdditionalScheduleData<AdditionalCupData>().RoundInCup;
        }

        public bool IsUserChampion {
            get {
                bool hasUserWonInCup = true;
                List<MatchSchedule> sortedCupMatches = SortedCupMatches;

                // With fewer matches in the current run than rounds in a cup, the title cannot
                // have been won. For example, a run of rounds 1 to 5 with every result PlayerWon
                // returns true, while a loss in round 3 returns false.
                if (sortedCupMatches.Count >= MaxCupRound) {
                    int sortedCupCount = sortedCupMatches.Count;
                    for (var i = sortedCupCount - 1; i >= sortedCupCount - MaxCupRound; i--) {
                        if (sortedCupMatches[i].result != MatchResult.PlayerWon) {
                            hasUserWonInCup = false;
                            break;
                        }
                    }
                } else {
                    hasUserWonInCup = false;
                }

                return hasUserWonInCup;
            }
        }

        public bool IsUserStillProgressing {
            get {
                List<MatchSchedule> sortedCupMatches = SortedCupMatches;
                if (sortedCupMatches.Count == 0) {
                    return false;
                }

                MatchSchedule lastMatch = sortedCupMatches[sortedCupMatches.Count - 1];
                // True while the latest match in the run has not been played yet.
                return !lastMatch.isPlayed;
            }
        }

        public bool IsUserParticipatingCup {
            get {
                // CurrentRound returns 0 when there are no cup matches, which makes this false.
                return CurrentRound != 0;
            }
        }

        public int CurrentRound {
            get {
                var sortedCupMatches = SortedCupMatches;
                if (sortedCupMatches.Count == 0) {
                    return 0;
                }

                MatchSchedule lastMatch = sortedCupMatches[sortedCupMatches.Count - 1];
                return GetCupRoundForSchedule(lastMatch);
            }
        }

        public List<MatchSchedule> CupMatches {
            get {
                return SortedCupMatches;
            }
        }

        private List<MatchSchedule> SortedCupMatches {
            get {
                List<MatchSchedule> cupMatches = MatchScheduleFacade.MatchProvider.GetSchedulesByType(CompetitionType.cup);
                if (cupMatches.Count == 0) {
                    return cupMatches;
                }

                // Sorts the fetched list in place by match date, oldest first.
                cupMatches.Sort(new MatchTimeComparer());

                List<MatchSchedule> orderedCupMatches = GetCurrentWeeksCupMatches(cupMatches);

                return orderedCupMatches;
            }
        }

        /// <summary>
        /// Requires a non-empty list sorted by date; SortedCupMatches returns early on empty input
        /// to keep this precondition.
        /// </summary>
        private List<MatchSchedule> GetCurrentWeeksCupMatches(IList<MatchSchedule> allCupMatches) {
            int maxIndex = allCupMatches.Count - 1;
            MatchSchedule latestMatch = allCupMatches[maxIndex];
            int latestRoundInCup = GetCupRoundForSchedule(latestMatch);

            List<MatchSchedule> relevantWeeksCupMatches = new List<MatchSchedule> { latestMatch };

            // Walks back from the newest match while round numbers strictly decrease, and stops at
            // the first match that breaks this, which belongs to an earlier cup run. For example,
            // rounds in date order 1, 2, 3, 1, 2 keep only the last two matches, giving rounds 1
            // and 2.
            for (var cupIndex = maxIndex - 1; cupIndex >= 0; cupIndex--) {
                MatchSchedule oldMatch = allCupMatches[cupIndex];
                int oldRoundInCup = GetCupRoundForSchedule(oldMatch);

                if (oldRoundInCup < latestRoundInCup) {
                    relevantWeeksCupMatches.Add(oldMatch);
                    latestRoundInCup = oldRoundInCup;
                } else {
                    break;
                }
            }

            // Matches were collected newest first, so reversing restores date order.
            relevantWeeksCupMatches.Reverse();

            return relevantWeeksCupMatches;
        }
    }

    public class MatchTimeComparer : IComparer<MatchSchedule> {
        public int Compare(MatchSchedule matchSchedule1, MatchSchedule matchSchedule2) {
            // List.Sort is not stable, so matches with equal dates may come out in either order.
            return matchSchedule1.matchDate.CompareTo(matchSchedule2.matchDate);
        }
    }
}
