/*
 * Holds the current league table and answers questions about the user's own team in it: its
 * 1-based position, the match day derived from its games played, and a localized ordinal for a
 * position. SetLeague replaces the table and raises OnLeagueTableChanged. Before SetLeague is
 * called the table is null, and the position and match day queries return -1. The total league
 * match count comes from the schedule provider, not from the table.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Teams {
    public class LeagueModel : ILeagueModel {

        public event System.Action OnLeagueTableChanged;

        public List<LeagueItem> LeagueTable { get; private set; }

		[Inject]
		public Alsanor.RoadToGlory.User.IUserController UserController { get; set; }

		[Inject]
		public Alsanor.RoadToGlory.Localization.ILocalizationService LocalizationService{get;set;}

        [Inject]
        public Alsanor.RoadToGlory.Models.IMatchScheduleFacade MatchScheduleFacade { get; set; }

        public void SetLeague(List<LeagueItem> leagueItems) {
			LeagueTable = leagueItems;
			DispatchLeagueTableChangeEvent();
		}

		public int GetPositionInLeague() {
			if (LeagueTable == null) {
				return -1;
			}

			// FindIndex gives -1 when no row is the own team, so this returns 0, which the
			// localized text shows as "-".
			int index = LeagueTable.FindIndex(x => x.isOwnTeam);
			return index + 1;
		}

		public int GetMatchDay() {
			if (LeagueTable == null) {
				return -1;
			}
			// LeagueItem is a struct, so with no own team Find returns a default item and the
			// match day comes out as 1.
			LeagueItem ownTeam = LeagueTable.Find(x => x.isOwnTeam);
			// The next match number is games played plus one, capped at 26. For example, 10 wins,
			// 5 draws and 3 losses give 19.
			return System.Math.Min(26, ownTeam.wins + ownTeam.draws + ownTeam.losses+ 1);
		}

		public string GetLocalizedPositionInLeague()
		{
			int position = GetPositionInLeague();
			return GetLocalizedPositionInLeague(position);
		}

		public string GetLocalizedPositionInLeague(int position){
		    string positionPostfix = string.Empty;
		    // The position is passed as a format argument to a suffix-specific key. Values of -1
		    // and anything above 3 fall through to the "th" key.
		    switch (position){
		        case 0:
		            positionPostfix = "-";
		            break;
		        case 1:
		            positionPostfix = LocalizationService.GetText("dashboard_competitionbar_leagueposition_st", position);
		            break;
		        case 2:
		            positionPostfix = LocalizationService.GetText("dashboard_competitionbar_leagueposition_nd", position);
		            break;
		        case 3:
		            positionPostfix = LocalizationService.GetText("dashboard_competitionbar_leagueposition_rd", position);
		            break;
		        default:
		            positionPostfix = LocalizationService.GetText("dashboard_competitionbar_leagueposition_th", position);
		            break;
		    }
		    return positionPostfix;
		}

        public int GetTotalLeagueMatchCount()
        {
            return MatchScheduleFacade.MatchProvider.GetSchedulesByType(Alsanor.RoadToGlory.Models.CompetitionType.league).Count;
        }

		private void DispatchLeagueTableChangeEvent() {
			if (OnLeagueTableChanged != null) {
				OnLeagueTableChanged();
			}
		}

	}
	
	/// <summary>
	/// One row of the league table; isOwnTeam marks the user's team, which the model's lookups
	/// search for.
	/// </summary>
	public struct LeagueItem{
		public string teamID;
		public string teamName;
		public int points;
		public int wins;
		public int draws;
		public int losses;
		public int goalsScored;
		public int goalsConceded;
        public int matchesPlayed;
	public int position;
		public bool isOwnTeam;

		public UnityEngine.Sprite TeamLogo;

        public override string ToString()
        {
		    return string.Format("[LeagueItem] {0} : {1} ->ID {2}", teamName, points, teamID);
        }

	}
}
