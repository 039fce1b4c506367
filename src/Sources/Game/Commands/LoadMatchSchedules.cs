/*
 * Requests the match schedule list and hands the reply JSON to the schedule parser. A failed
 * request just releases the command, so it ends without reporting anything or signaling failure.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Commands
{
	public class LoadMatchSchedules : Command
	{
		[Inject]
		public IBackendService service { get; set; }

		[Inject]
		public IBackendRequestFactory requestFactory { get; set; }

        [Inject]
        public IScheduleParser parser { get; set; }

		public override void Execute ()
		{
			Retain ();
            BackendRequest request = requestFactory.GetSchedule();
            service.SendRequest(request, 
              (response) => {
                  // The parser is called only for its effect; nothing is read back from it here.
                  parser.ParseScheduleList(response.AsJson);
                  Release();
              }, (error) => {
                  Release();
              });
		}
	}
}
