/*
 * Builds the tracking parameters for the app rating dialog: a fixed ui tag, the action taken, and
 * a ui_det label picked from which rating screen is shown.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Tracking
{
    public class AppRatingParameterAdder : IAppRatingParameterAdder
    {
        public Dictionary<string, object> AddParameters(ViewType type, AppRatingAction action)
        {
            var data = new Dictionary<string, object>();

            data["ui"] = "app_rating";
            data["action"] = action;

            // Any other view type falls through the switch, so the result then has no ui_det key
            // at all.
            switch(type)
            {
                case ViewType.app_rating_enjoy:
                {
                    data["ui_det"] = "enjoy_game";
                    break;
                }
                case ViewType.app_rating_rate_us:
                {
                    data["ui_det"] = "rate_us";
                    break;
                }
                case ViewType.app_rating_thanks:
                {
                    data["ui_det"] = "thank_you";
                    break;
                }
            }

            return data;
        }
    }
}
