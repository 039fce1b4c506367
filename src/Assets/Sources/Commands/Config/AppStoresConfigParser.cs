/*
 * Writes the store links from the "stores" section into static Constants fields. From then on
 * every reader of Constants sees the new values.
 */
using LitJson;
using Alsanor.RoadToGlory.Model;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class AppStoresConfigParser : IAppStoresConfigParser
    {
        public void Parse(JsonData json)
        {
            Constants.GOOGLE_PLAY_STORE_LINK = json.ParseString("google_play_store_link");
            Constants.APPLE_APP_STORE_LINK = json.ParseString("apple_app_store_link");
        }

        public string JsonKey()
        {
            return "stores";
        }
    }
}
