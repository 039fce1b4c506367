/*
 * Fills a caller-supplied dictionary with session-end values. The values come from the card,
 * economy, user, league, session and team models. Each key is assigned on every call, so any
 * existing values under these keys are replaced.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Notification;

namespace Alsanor.RoadToGlory.Tracking
{
	public class SessionEndParameterAdder : ISessionEndParameterAdder
	{
        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
		public IUserController UserController { get; set; }

		[Inject]
		public IEconomyModel EconomyModel { get; set; }

		[Inject]
		public IGameNotificationManager GameNotificationManager { get; set; }

		[Inject]
		public ICardModel CardModel { get; set; }

		[Inject]
		public IUserTeam UserTeam { get; set; }

		[Inject]
		public ITimeUtil TimeUtil { get; set; }

		[Inject]
		public IMatchScheduleModel MatchScheduleModel { get; set; }

		[Inject]
		public ISessionUtil SessionUtil { get; set; }

		[Inject]
		public ITeamUtil TeamUtil { get; set; }

		[Inject]
		public ILeagueModel LeagueModel { get; set; }

		public void AddParameters(Dictionary<string, object> data)
		{
			// ag and notif are written as the constants 0 and true, whatever the current state.
			data["ag"] = 0;
			data["cards"] = CardModel.AmountOfAllCards();
			data["cndn"] = EconomyModel.restingTokens;
			data["coins"] = EconomyModel.coins;
			data["div"] = UserController.LeagueLevel;
			// Session duration, round count and starting level come from SessionUtil, so they
			// reflect whatever it has counted for the current session.
			data["duration"] = SessionUtil.CurrentSessionTime;
			data["mtd"] = LeagueModel.GetMatchDay();
			data["notif"] = true;
			data["rounds"] = SessionUtil.Rounds;
			data["startlvl"] = SessionUtil.LevelAtSessionStart;
			// Rounded by TeamUtil from the active players only, as in the funnel and session-start
			// data.
			data["tlevel"] = TeamUtil.RoundedLevelForTeam(UserTeam.ActivePlayerData());
			data["tokens"] = EconomyModel.token;
			data["tsize"] = UserTeam.Players.Count;
			data["l_pos"] = LeagueModel.GetPositionInLeague();
		}
	}
}
