/*
 * Asks the app-rating info to postpone the rating prompt.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.AppRating;

namespace Alsanor.RoadToGlory.Commands
{
    public class PostponeAppRating : Command
    {
        [Inject]
        public IAppRatingInfo AppRatingInfo { get; set; }

        public override void Execute()
        {
            AppRatingInfo.PostponeAppRating();
        }
    }
}
