using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Teams
{
    public class TeamUtil : ITeamUtil
    {
        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public ICardModel CardModel { get; set; }

        [Inject]
        public ILevelUtil LevelUtil { get; set; }

        public IList<TeamPlayerData> SortTeamByCard(CardType card)
        {
            var xp = CardModel.GetXpForCardType(card);
            return UserTeam.Players.OrderByDescending(p => LevelUtil.LevelDiffForTraining(p, xp)).ToList();
        }

        public float RoundedLevelForTeam(IList<TeamPlayerData> team)
        {
            return team == null || team.Count == 0 ? 0f : (float)Math.Floor(team.Average(p => p.rawLevel));
        }

        public float AverageAgeForTeam(IList<TeamPlayerData> team)
        {
            return team == null || team.Count == 0 ? 0f : (float)team.Average(p => p.ageData.age);
        }

        public float RoundedLevelForTeam(IList<PlayerVO> team)
        {
            return team == null || team.Count == 0 ? 0f : (float)Math.Floor(team.Average(p => p.level));
        }

        public float RoundedLevelForMyTeam()
        {
            return RoundedLevelForTeam(UserTeam.ActivePlayerData());
        }
    }
}
