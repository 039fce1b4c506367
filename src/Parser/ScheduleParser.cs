/*
 * Turns schedule JSON into MatchSchedule objects and hands the whole list to the schedule model.
 * Each entry carries its date, ID, score, both teams, competition type, and viewed and played
 * flags. Cup matches also get their round, and every match gets its tactical setup, with defaults
 * for missing parts. The result for the current user is computed last, from a temporary MatchVO
 * built out of the parsed teams and goals.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Parser
{
	public class ScheduleParser : IScheduleParser
	{
		public ScheduleParser ()
		{
		}

		[Inject]
		public IMatchScheduleModel ScheduleModel { get; set; }

		[Inject]
		public IUserController UserController { get; set; }

		[Inject]
		public ICustomizationDataParser CustomizationDataParser { get; set; }

		[Inject]
		public ITeamsModel TeamsModel { get; set; }

        public void ParseScheduleList (JsonData schedule)
		{
			var dataDict = schedule.AsDictionary;

			if (dataDict.ContainsKey ("schedule")) {
				var scheduleItems = dataDict ["schedule"];

				List<MatchSchedule> list = new List<MatchSchedule> ();

				foreach (var item in scheduleItems.AsArray) {
					list.Add (ParseSingleSchedule (item));
				}

				// The list is built completely before one AddSchedules call; a payload without
				// "schedule" adds nothing.
				ScheduleModel.AddSchedules (list);
			}
		}

		public MatchSchedule ParseSingleSchedule (JsonData scheduleJson)
		{
			MatchSchedule schedule = new MatchSchedule ();

			string matchTimeString = scheduleJson.ParseString ("match_time");
			schedule.matchDate = DateTime.Parse (matchTimeString);

			schedule.MatchID = scheduleJson.ParseString ("match_id");

			schedule.homeGoals = scheduleJson.ParseInt32 ("home_goals");
			schedule.awayGoals = scheduleJson.ParseInt32 ("away_goals");

			schedule.HomeTeam = ParseTeam (scheduleJson, "home_team_id", "home_team_name", "home_team_customization");
			schedule.AwayTeam = ParseTeam (scheduleJson, "away_team_id", "away_team_name", "away_team_customization");

			string competitionType = scheduleJson.ParseString ("competition_type");
			// Enum.Parse throws when the competition type string is not a CompetitionType member
			// name.
			schedule.CompetitionType = (CompetitionType)Enum.Parse (typeof(CompetitionType), competitionType);

			schedule.isViewed = scheduleJson.ParseBool ("viewed");
			schedule.isPlayed = scheduleJson.ParseBool ("played");

			if (schedule.CompetitionType == CompetitionType.cup) {
				ParseRoundInCup (schedule, scheduleJson);
			}

			ParseMatchSetup (schedule, scheduleJson);

			// The result is computed only after teams and goals are set, since this MatchVO is
			// filled from the schedule's own fields.
			MatchVO matchVO = new MatchVO ();
			matchVO.homeGoals = schedule.homeGoals;
			matchVO.awayGoals = schedule.awayGoals;
			matchVO.homeTeam = schedule.HomeTeam;
			matchVO.awayTeam = schedule.AwayTeam;
			schedule.result = MatchResultUtil.GetMatchResult (matchVO, UserController.userID);

            return schedule;
		}

		private Team ParseTeam (JsonData scheduleJson, string idKey, string nameKey, string customizationKey)
		{
			string teamId = scheduleJson.ParseString (idKey);
			// The Team comes from the teams model and then gets its name and customization from
			// this schedule entry; the customization key is read without a presence check.
			Team team = TeamsModel.GetTeamById (teamId);
			team.name = scheduleJson.ParseString (nameKey);
			team.CustomizationData = CustomizationDataParser.Parse (scheduleJson[customizationKey]);

			return team;
		}

		private void ParseRoundInCup (MatchSchedule schedule, JsonData scheduleJson)
		{
			// Without "match_index" a cup match gets no AdditionalData.
			if (scheduleJson.AsDictionary.ContainsKey ("match_index")) {
				var matchIndex = scheduleJson.ParseInt32 ("match_index");
				//This index is ranging from 1 to 31 and is just the count of all the matches 16 matches round 1
				//then 8 in round 2 so we index from the highest to the lowest so the matches are counted from 1 to 31.

				schedule.AdditionalData = new AdditionalCupData{RoundInCup = ConvertMatchIndexToRound(matchIndex) };
			}
		}

		int ConvertMatchIndexToRound (int matchIndex)
		{
			if (matchIndex < 1 || matchIndex > 31) {
				throw new Exception ("Match index should be between 1 and 31, but was: " + matchIndex);
			}

			// Index 20 gives log2 of about 4.32, truncated to 4, so round 5 - 4 = 1; index 5 gives
			// about 2.32, so round 3; index 1 gives 0, so round 5, the single last match.
			var round = Math.Truncate (Math.Log (matchIndex, 2));

			var resultRound = 5 - round;

			return (int)resultRound;
		}

		void ParseMatchSetup (MatchSchedule schedule, JsonData scheduleData)
		{
			var dict = scheduleData.AsDictionary;
			var markedPlayers = new List<string>();

			// Normal tackling and Medium tempo apply when match_setup or the individual key is
			// missing, and the marked player list is never null.
			var tackling = (int)MatchTacklingStyle.Normal;
			var tempo = (int)MatchTempoIntensity.Medium;

			if (dict.ContainsKey ("match_setup")) {
				var matchSetup = dict["match_setup"];
				if (matchSetup.AsDictionary.ContainsKey("marked_player_ids"))
				{
					var markePlayerIdsJson = matchSetup["marked_player_ids"];
					foreach (var idObject in markePlayerIdsJson.AsArray)
					{
						markedPlayers.Add(idObject.ToString());
					}
				}

				if (matchSetup.AsDictionary.ContainsKey("tempo"))
				{
					tempo = matchSetup.ParseInt32("tempo");
				}

				if (matchSetup.AsDictionary.ContainsKey("tackling"))
				{
					tackling = matchSetup.ParseInt32("tackling");
				}
			}
			schedule.markedPlayers = markedPlayers;
			schedule.TempoIntensity = (MatchTempoIntensity)tempo;
			schedule.TacklingStyle =  (MatchTacklingStyle)tackling;
		}
	}
}
