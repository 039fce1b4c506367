/*
 * Opens the Play Store link and waits for the app to come back. On return it records that the app
 * has been rated and shows the thanks view, and the command stays retained until that view closes.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.AppRating;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Commands
{
    public class PerformAppRatingOnPlayStore : Command
    {
        [Inject]
        public IApplicationLifecycle ApplicationLifecycle { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public IAppRatingInfo AppRatingInfo { get; set; }

        [Inject]
        public IBaconEnvironment BaconEnvironment { get; set; }

        public override void Execute()
        {
            Retain();
            // The return callback is registered before the URL opens, so switching away to the
            // store cannot miss it.
            ApplicationLifecycle.NotifyActivitySwitch(OnReturnFromPlayStore);
            BaconEnvironment.OpenURL(Constants.GOOGLE_PLAY_STORE_LINK);
        }

        private void OnReturnFromPlayStore()
        {
            // The rating is recorded when the user returns. Nothing here checks whether a rating
            // was actually left.
            AppRatingInfo.PersistAppHasBeenRated();
            ViewManager.OpenView(ViewType.app_rating_thanks, r =>
            { // after
                Release();
            });
        }
    }
}
