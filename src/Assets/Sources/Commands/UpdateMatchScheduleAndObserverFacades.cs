/*
 * Refreshes the match provider on the schedule facade and the live-match observer, then announces
 * that the schedule changed.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.LiveMatch;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Commands
{
    public class UpdateMatchScheduleAndObserverFacades : Command
    {
        [Inject]
        public IMatchScheduleFacade ScheduleFacade { get; set; }
        [Inject]
        public ScheduleChangedSignal ScheduleChanged { get; set; }

        [Inject]
        public ILiveMatchObserverFacade LiveMatchObserverFacade { get; set; }

        public override void Execute()
        {
            ScheduleFacade.UpdateMatchProvider();
            LiveMatchObserverFacade.UpdateLiveMatchObserver();
            // The signal is dispatched last, so its listeners already see the updated provider and
            // observer.
            ScheduleChanged.Dispatch();
        }
    }
}
