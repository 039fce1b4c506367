/*
 * Match result helpers, and the schedule entry for one fixture. The entry carries teams, score,
 * play state, pre-match preparation choices and a competition-specific payload.
 */
using System;
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models
{
    public static class MatchResultUtil
	{
	    public static MatchResult GetMatchResult(MatchVO match, string playerId)
	    {
	        // Any player id other than the home team's ID is treated as the away side.
	        var playersHome = playerId.Equals(match.homeTeam.ID);

	        var playerGoals = playersHome ? match.homeGoals : match.awayGoals;
	        var oppenentGoals = playersHome ? match.awayGoals : match.homeGoals;

			return ResultForScore(playerGoals, oppenentGoals);
		}

	    public static MatchResult ResultForScore(int playerScore, int opponentScore)
	    {
	        if (playerScore > opponentScore)
	        {
	            return MatchResult.PlayerWon;
	        }
	        
	        if (opponentScore > playerScore)
	        {
	            return MatchResult.PlayerLost;
	        }

	        return MatchResult.Draw;
	    }

	}

	public class AdditionalCupData
	{
		public int RoundInCup;
	}
	
	public class AdditionalLeagueData {
		public int MatchIndex;
	}


	public class MatchSchedule {
		public DateTime matchDate;
		public string MatchID;
		public CompetitionType CompetitionType;
		public bool isPlayed;
		public bool isViewed;
        public Team HomeTeam;
        public Team AwayTeam;
		public int homeGoals;
		public int awayGoals;
		public MatchResult result;

		public MatchTempoIntensity TempoIntensity = MatchTempoIntensity.NotSet;
		public MatchTacklingStyle TacklingStyle = MatchTacklingStyle.NotSet;
		public List<string> markedPlayers = new List<string>();

		/// <summary>
		/// The payload can only be read through GetAdditionalScheduleData, which returns null when
		/// it is unset or not of the requested type, e.g. AdditionalCupData on a league match.
		/// </summary>
		public object AdditionalData { private get; set; }

		public T GetAdditionalScheduleData<T>() where T : class
		{
			return AdditionalData as T;
		}

		public bool IsPrepared
		{
			get
			{
				// Needs at least Constants.MATCH_PREPARE_MARKS marked players, and both tempo and
				// tackling chosen.
				return markedPlayers.Count >= Constants.MATCH_PREPARE_MARKS &&
					TempoIntensity != MatchTempoIntensity.NotSet &&
					TacklingStyle != MatchTacklingStyle.NotSet;
			}
		}

		/// <summary>
		/// True for an unplayed match that starts less than 24 hours after currentTime, including
		/// one whose date has already passed. At 10:00, a match at 09:00 the next day qualifies and
		/// one at 11:00 does not.
		/// </summary>
		public bool IsPreparable(DateTime currentTime)
		{
			return !isPlayed && currentTime.AddHours(24) > matchDate;
		}
	}

}
