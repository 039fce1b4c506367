using LitJson;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Parser
{
    public class UserCustomizationDataParser : IUserCustomizationDataParser
    {
        [Inject]
        public IUserCustomizationData UserCustomizationData { get; set; }

        public void Parse(JsonData response)
        {
            var data = JsonValues.Has(response, "customization") ? response["customization"]
                : JsonValues.Has(response, "gamestate") && JsonValues.Has(response["gamestate"], "customization") ? response["gamestate"]["customization"] : null;
            if (data == null)
            {
                return;
            }
            UserCustomizationData.EmblemId = JsonValues.Int(data, "emblem", UserCustomizationData.EmblemId);
            UserCustomizationData.HomeJerseyId = JsonValues.Int(data, "home_jersey", UserCustomizationData.HomeJerseyId);
            UserCustomizationData.AwayJerseyId = JsonValues.Int(data, "away_jersey", UserCustomizationData.AwayJerseyId);
        }
    }
}
