using Alsanor.RoadToGlory.BackendEvents;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.BackendEvents.Parsers
{
    public class LeagueProgressionEventHandler : IBackendEventHandler, ILeagueProgressionEventHandler
    {
        public BackendEventType EventKey
        {
            get { return BackendEventType.league_progression; }
        }

        [Inject]
        public ILeagueProgressionParser LeagueProgressionParser { get; set; }

		[Inject]
		public IBackendEventService BackendEventService { get; set; }
		
        [Inject]
        public ShowSeasonProgressionSignal ShowSeasonProgressionSignal { get; set; }

        public void Handle(IBackendEvent backendEvent)
        {
            Models.ILeagueProgression leagueProgression = LeagueProgressionParser.Parse(backendEvent.JsonData);
            if (leagueProgression == null)
                return;
		
            ShowSeasonProgressionSignal.Dispatch(leagueProgression);
			BackendEventService.ConsumeEvent(backendEvent.Id);
        }
    }
}
