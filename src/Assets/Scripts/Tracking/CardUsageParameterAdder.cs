/*
 * Builds tracking parameters for a card uncovering action, recording how many cards are still
 * waiting to be uncovered.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Tracking
{
	public class CardUsageParameterAdder : ICardUsageParameterAdder
	{
		[Inject]
		public IViewManager ViewManager { get; set; }
		[Inject]
		public IUnopenedCardsModel UnopenedCardsModel { get; set; }
		
		public Dictionary<string, object> AddParameters(CardUsageAction action, int uncoveredCards = -1)
		{
			var data = new Dictionary<string, object>();
			data["action"] = action;
			data["ui"] = ViewType.card_uncovering;
			data["ui_det"] = ViewType.card_training;
			data["st1"] = UnopenedCardsModel.CardsToUncover.Count;
			// The default -1 means no uncovered count was given, so st2 is left out.
			if (uncoveredCards != -1) data["st2"] = uncoveredCards;
			return data;
		}
	}
}
