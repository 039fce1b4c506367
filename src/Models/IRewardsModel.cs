/*
 * Reward tables kept per cup round plus a champions reward, per practice competition type, and per
 * league position. The league position rewards are returned as an ordered, inflated list.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models {
    public interface IRewardsModel {
        void AddCupRoundRewards(int round, RewardsVO rewards);
        RewardsVO CupChampionsReward { get; set; }
        RewardsVO GetRewardsForCupRound(int round);
        Dictionary<int, RewardsVO> CupRoundRewards { get; }

        Dictionary<CompetitionType, RewardsVO> PracticeMatchRewards { get; }
        void AddPracticeMatchRewards(CompetitionType competitionType, RewardsVO rewards);

        void AddLeagueProgressionRewards(int position, RewardsVO rewards);
        IList<RewardsVO> GetOrderedInflatedLeagueProgressionRewards();
    }
}
