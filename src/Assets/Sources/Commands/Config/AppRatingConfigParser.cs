/*
 * Copies the app-rating settings from the "apprating" section into the injected AppRatingConfig.
 */
using LitJson;
using Alsanor.RoadToGlory.Model;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class AppRatingConfigParser : IAppRatingConfigParser
    {
        [Inject]
        public AppRatingConfig AppRatingConfig { get; set; }

        public void Parse(JsonData json)
        {
            AppRatingConfig.IsEnabled = json.ParseBool("rating_enabled");
            AppRatingConfig.ShouldResetAfterCrash = json.ParseBool("rating_crashed");
            AppRatingConfig.NextReminderInDays = json.ParseInt32("rating_remind_me");
            // Engagement is configured as a number of days plus a number of sessions per day.
            AppRatingConfig.RequiredEngagementInDays = json.ParseInt32("rating_engagement_days");
            AppRatingConfig.RequiredSessionsPerDay = json.ParseInt32("rating_engagement_sessions");
        }

        public string JsonKey()
        {
            return "apprating";
        }
    }
}
