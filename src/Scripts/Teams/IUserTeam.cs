/*
 * Declares the roster both as TeamPlayerData and as PlayerVO lists. It also declares a formation
 * map from player ID to GridPoint and two events for team and formation updates. Most members are
 * filters or sorts that return IList results, such as the bench, active players, players by type
 * or by ID. Two of them take an explicit baseFormation dictionary as an argument.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Teams
{
    public interface IUserTeam
    {
        event Action OnTeamUpdate;
        event Action OnFormationSet;
        IList<TeamPlayerData> Players { get; }
        List<PlayerVO> PlayersVo { get; }
        Dictionary<string, GridPoint> Formation { get; }
        int ActiveInjuredPlayerCount { get; }
        void SetFormation(Dictionary<string, GridPoint> formation);   
        void SetNewTeam(List<TeamPlayerData> newTeam);   
        void DispatchTeamUpdated();
        IList<TeamPlayerData> TeamSortedByActivity();
        IList<TeamPlayerData> BenchPlayerData();
        IList<TeamPlayerData> BenchPlayerData(Dictionary<string, GridPoint> baseFormation);
        IList<TeamPlayerData> ActivePlayerData();
        IList<PlayerVO> ActivePlayersVo();
        IList<TeamPlayerData> TeamFilteredByTypes(List<PlayerTypes> types);
        IList<TeamPlayerData> TeamFilteredByType(PlayerTypes type);
        IList<TeamPlayerData> TeamFilteredByIDs(List<string> IDs);
        /// <summary>
        /// Unlike the TeamFiltered members, this one takes the list to filter as an argument
        /// instead of working on a list it holds.
        /// </summary>
        IList<TeamPlayerData> PlayerDataFilteredByTypes(IList<TeamPlayerData> playerData, List<PlayerTypes> types);
        TeamPlayerData PlayerByID(string ID);
        /// <summary>
        /// Maps a float level to one of the three PlayerQuality members.
        /// </summary>
        PlayerQuality GetQualityForLevel(float level);
        IList<TeamPlayerData> SortedBenchByType(Dictionary<string, GridPoint> baseFormation, PlayerTypes type);
        GridPoint GetPlayerPositionInFormation(TeamPlayerData player);
        IList<TeamPlayerData> PlayersBeingTrained();
    }
}
