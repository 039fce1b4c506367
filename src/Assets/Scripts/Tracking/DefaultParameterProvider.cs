/*
 * Adds shared user, economy, card and match-day values to a dictionary the caller already filled,
 * replacing most keys of the same name.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.Tracking.Parameters;

namespace Alsanor.RoadToGlory.Tracking
{
	public class DefaultParameterProvider : IParameterProvider, IDefaultParameterProvider
	{
		[Inject]
		public IEconomyModel EconomyModel { get; set; }
		
		[Inject]
		public IUserController UserController { get; set; }

		[Inject]
		public IMatchScheduleModel MatchScheduleModel { get; set; }
		
		[Inject]
		public ICardModel CardModel { get; set; }
		
		[Inject]
		public ILeagueModel LeagueModel { get; set; }

		public void AddParametersTo( Dictionary<string, object> data)
		{
			data["guid"] = UserController.userID;
			data["div"] = UserController.LeagueLevel;
			// Token and coin values the caller already set are kept, so a computed value such as
			// post-payment coins is not replaced by the current balance.
			if (!data.ContainsKey("tokens")) data["tokens"] = EconomyModel.token;
			if (!data.ContainsKey("coins")) data["coins"] = EconomyModel.coins;
			data["cards"] = CardModel.AmountOfAllCards();
			// Here cndn holds resting tokens and replaces any player condition already stored
			// under that key.
			data["cndn"] = EconomyModel.restingTokens;
			data["mtd"] = LeagueModel.GetMatchDay();
		}
	}
}
