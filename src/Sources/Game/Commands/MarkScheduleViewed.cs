/*
 * Marks the match schedule with the injected id as viewed and announces the change. An unknown id
 * leaves everything as it is and dispatches nothing.
 */
using System;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Commands {
	public class MarkScheduleViewed : strange.extensions.command.impl.Command {
		[Inject]
		public String ID { get; set; }

		[Inject]
		public IMatchScheduleFacade ScheduleFacade { get; set; }

		[Inject]
		public ScheduleChangedSignal ScheduleChanged { get; set; }


		public override void Execute ()
		{
    		MatchSchedule schedule = ScheduleFacade.MatchProvider.GetScheduleByID(ID);
            if(schedule != null)
            {
                // The flag is set on the schedule object returned by the provider before listeners
                // are told about the change.
                schedule.isViewed = true;
                ScheduleChanged.Dispatch();
            }
        }
	}
}
