/*
 * Tracks a card-uncovering open event first and then opens the card uncovering view.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
    public class OpenUnopenedCardsView : Command
    {
        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        public override void Execute()
        {
            TrackingService.TrackCardUncovering(CardUsageAction.open, -1);
            ViewManager.OpenView(ViewType.card_uncovering);
        }
    }
}
