/*
 * Collects merchandise through the backend and tracks how many coins it brought in. It does this
 * by comparing the economy model's coin count before and after the response is parsed.
 */
using Alsanor.RoadToGlory.Tracking;

using strange.extensions.command.impl;

using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Commands
{
    class CollectMerchandise : PostCommand
    {
        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public IEconomyModel EconomyModel { get; set; }

        public override void Execute()
        {
            Retain();

            var request = RequestFactory.CollectMerchandise();
            // The coin count is read before the request is sent. It serves as the baseline for the
            // difference tracked later.
            var coins = EconomyModel.coins;
            Service.SendRequest(request, (IBackendResponse response) =>
            {
                // ParseResponse must run before tracking, so that the economy model already holds
                // the updated coin count.
                this.ParseResponse(response.AsJson);
                this.TrackCollectedCoins(coins);
                this.Release();
            }, error =>
                {
                    this.Release();
                });
        }

        private void TrackCollectedCoins(int coins)
        {
            // Tracks the coins gained, which is the current count minus the baseline. For example
            // 100 before and 250 after gives 150.
            TrackingService.TrackEvent("coins_gained", EconomyModel.coins - coins, "merchandising");
        }
    }
}
