/*
 * Holds the user's squad as a list of player records sorted by position, and keeps a parallel list
 * of view objects built from those records. A formation maps player IDs to grid points: players
 * whose IDs appear in it count as active, and the rest count as bench. SetNewTeam and SetFormation
 * each update the shared Players, Formation and PlayersVo state, and then raise their own event. A
 * view object takes its grid point from whichever formation is set when it is built. Quality tiers
 * come from the current league's silver and gold thresholds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Teams
{
	public class UserTeam : IUserTeam
	{
		[Inject]
		public ILeagueConfigsModel LeagueConfigsModel { get; set; }
		[Inject]
		public IFormationViewModel FormationViewModel { get; set; }
		[Inject]
		public ITimeUtil TimeUtil { get; set; }
		
		public event Action OnTeamUpdate;
		public event Action OnFormationSet;
		
		/// <summary>
		/// Replaced as a whole by SetNewTeam, always as a copy sorted by position. It stays null
		/// until SetNewTeam is first called.
		/// </summary>
		public IList<TeamPlayerData> Players { get; private set; }
		/// <summary>
		/// Keyed by player ID. It is null until SetFormation is called, and most queries treat null
		/// and empty alike as "no one is active".
		/// </summary>
		public Dictionary<string, GridPoint> Formation { get; private set; }
		
		private readonly List<PlayerVO> _playersVo = new List<PlayerVO>();
		public List<PlayerVO> PlayersVo { get { return _playersVo; } }

		/// <summary>
		/// Rebuilds every view object, so a grid point appears on them only if a formation was set
		/// beforehand. Subscribers to OnTeamUpdate are notified after the rebuild.
		/// </summary>
		public void SetNewTeam (List<TeamPlayerData> newTeam)
		{
			this.Players = TeamSortedByPosition (newTeam);

			this.PlayersVo.Clear ();
			foreach (var t in this.Players) {
				var playerVo = this.TeamPlayerDataToPlayerVo (t);
				this.PlayersVo.Add (playerVo);
			}

			this.DispatchTeamUpdated ();
		}

		private PlayerVO TeamPlayerDataToPlayerVo (TeamPlayerData teamPlayerData)
		{
			// oldLevel starts equal to level. gridPoint is null when there is no formation or when
			// the player is not in it.
			var playerVo = new PlayerVO
			{
				ID = teamPlayerData.ID,
				level = teamPlayerData.roundedLevel,
				name = teamPlayerData.lastName,
				oldLevel = teamPlayerData.roundedLevel,
				type = teamPlayerData.position,
				gridPoint = this.Formation != null && this.Formation.ContainsKey(teamPlayerData.ID) ? this.Formation[teamPlayerData.ID] : null
			};
			
			return playerVo;
		}

		public void DispatchTeamUpdated ()
		{
			// The handler is copied to a local first, so an unsubscribe between the null check and
			// the call cannot turn it into a null call.
			var handler = OnTeamUpdate;
			if ( handler != null ) handler();
		}

		public GridPoint GetPlayerPositionInFormation(TeamPlayerData player)
		{
			GridPoint position;
			this.Formation.TryGetValue(player.ID, out position);
			return position;
		}
		
		public void SetFormation (Dictionary<string, GridPoint> formation)
		{
			this.Formation = formation;
			// Only cached view objects whose IDs appear in the new formation get a new grid point.
			// All others keep their current value.
			foreach (var playerVo in this.PlayersVo)
			{
				if (formation.ContainsKey(playerVo.ID))
				{
					playerVo.gridPoint = formation[playerVo.ID];
				}
			}
			
			FormationViewModel.SetViewFormation(formation);
			
			var onFormationSetDelegate = this.OnFormationSet;
			if (onFormationSetDelegate != null) onFormationSetDelegate();
		}

		private List<TeamPlayerData> TeamSortedByPosition (List<TeamPlayerData> team)
		{
			// Sorting a copy leaves the caller's list untouched. List.Sort is not stable, so
			// players who share a position may come out in any order.
			var sortedTeam = new List<TeamPlayerData> (team);
			
			sortedTeam.Sort ((x, y) => x.position.CompareTo (y.position));
			
			return sortedTeam;
		}

		public IList<TeamPlayerData> TeamSortedByActivity ()
		{
			var sorted = new List<TeamPlayerData> ();
			sorted.AddRange (this.ActivePlayerData ());
			sorted.AddRange (this.BenchPlayerData ());
			
			return sorted;
		}
		
		public IList<TeamPlayerData> ActivePlayerData ()
		{
			// With no formation, no one is active, and BenchPlayerData returns the whole squad
			// instead.
			if ( Formation.IsNullOrEmptyCollection () )
			{
				return new List<TeamPlayerData>();
			}
			return Players.Where (x => Formation.Keys.Contains (x.ID)).ToList ();
		}

		
		/// <summary>
		/// Builds fresh view objects rather than returning the cached PlayersVo instances, so
		/// changes to them do not carry back.
		/// </summary>
		public IList<PlayerVO> ActivePlayersVo()
		{
			var activePlayerData = this.ActivePlayerData();
			var playersVo = new List<PlayerVO>();
			foreach(var player in activePlayerData)
			{
				var playerVo = this.TeamPlayerDataToPlayerVo(player);
				playersVo.Add(playerVo);
			}
			
			return playersVo;
		}
		
		public IList<TeamPlayerData> SortedBenchByType (Dictionary<string, GridPoint> baseFormation, PlayerTypes type)
		{
			var benchPlayers = BenchPlayerData(baseFormation);

			var sortedBench = new List<TeamPlayerData>();
			// Walking backwards lets RemoveAt run without shifting the unvisited indexes. Matching
			// players end up in reverse order. For example, bench [A defender, B midfielder, C
			// defender] with type defender gives [C, A, B].
			for (int i = benchPlayers.Count - 1; i >= 0; i--)
			{
				var player = benchPlayers[i];
				if (player.position == type)
				{
					sortedBench.Add(player);
					benchPlayers.RemoveAt(i);
				}
			}

			sortedBench.AddRange(benchPlayers);
			return sortedBench;
		}

		public IList<TeamPlayerData> BenchPlayerData ()
		{
			if ( Formation.IsNullOrEmptyCollection () )
			{
				return Players.ToList ();
			}
			return Players.Where (x => !Formation.Keys.Contains (x.ID)).ToList ();
		}

		/// <summary>
		/// Uses the given formation instead of the current one.
		/// </summary>
		public IList<TeamPlayerData> BenchPlayerData (Dictionary<string, GridPoint> baseFormation)
		{
			return Players.Where (x => !baseFormation.Keys.Contains (x.ID)).ToList ();
		}

		public TeamPlayerData PlayerByID (string ID)
		{
			return Players.FirstOrDefault (x => x.ID.Equals (ID));
		}

		public IList<TeamPlayerData> TeamFilteredByType (PlayerTypes type)
		{
			return Players.Where (player => player.position.Equals (type)).ToList ();
		}

		public IList<TeamPlayerData> TeamFilteredByTypes (List<PlayerTypes> types)
		{
			return PlayerDataFilteredByTypes (Players, types);
		}

		public IList<TeamPlayerData> TeamFilteredByIDs (List<string> IDs)
		{
			return Players.Where (player => IDs.Any (ID => player.ID.Equals (ID))).ToList ();
		}

		public IList<TeamPlayerData> PlayerDataFilteredByTypes (IList<TeamPlayerData> playerData, List<PlayerTypes> types)
		{
			return playerData.Where (player => types.Any (type => type.Equals (player.position))).ToList ();
		}

		public IList<TeamPlayerData> PlayersBeingTrained()
		{
			// Counts a player as in training while nextCardTraining is later than the current
			// time.
			return Players.Where(player => player.nextCardTraining > TimeUtil.CurrentTime).ToList();
		}
		
		public int ActiveInjuredPlayerCount
		{
			get
			{
				int injuredPlayers = 0;
				var playerData = ActivePlayerData();
				foreach(var player in playerData)
				{
					if (player.injured > 0)
					{
						injuredPlayers++;
					}
				}

                return injuredPlayers;
			}
		}
		
		public PlayerQuality GetQualityForLevel(float level)
		{
			var leagueConfig = LeagueConfigsModel.GetConfigForCurrentLeague();
			// For example, with SilverLevel 10 and GoldLevel 20, level 9.9 gives Bronze, 15 gives
			// Silver, and 20 or above gives Gold.
			if(level < leagueConfig.SilverLevel)
			{
				return PlayerQuality.Bronze;
			}
			else if (level >= leagueConfig.SilverLevel && level < leagueConfig.GoldLevel)
			{
				return PlayerQuality.Silver;
			}
			else
			{
				return PlayerQuality.Gold;
			}
		}
	}
}
