/*
 * Reads the integer IDs for emblem, home jersey and away jersey from a response object into a new
 * CustomizationDataVO.
 */
using Alsanor.RoadToGlory.Models;
using LitJson;

namespace Alsanor.RoadToGlory.Parser
{
	public class CustomizationDataParser : ICustomizationDataParser
	{
        public CustomizationDataParser()
		{
		}
		
		public CustomizationDataVO Parse( LitJson.JsonData response)
		{
			var customizationData = new CustomizationDataVO();
			customizationData.EmblemId = response.ParseInt32( "emblem");
			customizationData.HomeJerseyId = response.ParseInt32( "home_jersey");
			customizationData.AwayJerseyId = response.ParseInt32( "away_jersey");

			return customizationData;

		}
    }
}
