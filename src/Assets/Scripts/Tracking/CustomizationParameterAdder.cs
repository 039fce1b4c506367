/*
 * Builds tracking parameters for applying a customization item. It maps the emblem or jersey type
 * to area keys and adds the item id as text, a fixed applied action and the current match day.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Tracking
{
	public class CustomizationParameterAdder : ICustomizationParameterAdder
	{
		[Inject]
		public IUserCustomizationData UserCustomizationData { get; set; }
		
		[Inject]
		public ILeagueModel LeagueModel { get; set; }
		
		public Dictionary<string, object> AddParameters(CustomizationTrackingType type, int itemId)
		{
			var data = new Dictionary<string, object>();

			// Jerseys also get area2 for the home or away kit; an unlisted type leaves both area
			// keys out.
			switch (type)
			{
				case CustomizationTrackingType.Emblem:
				{
					data["area"] = "emblem";
					break;
				}
				case CustomizationTrackingType.HomeJersey:
				{
					data["area"] = "jersey";
					data["area2"] = "home_kit";
					break;
				}
				case CustomizationTrackingType.AwayJersey:
				{
					data["area"] = "jersey";
					data["area2"] = "away_kit";
					break;
				}
			}
			
			data["item"] = itemId.ToString();
			data["action"] = "applied";
			data["mtd"] = LeagueModel.GetMatchDay();
			return data;
		}
	}
}
