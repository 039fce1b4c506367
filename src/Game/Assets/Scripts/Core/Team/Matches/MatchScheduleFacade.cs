/*
 * Chooses which match provider the rest of the game reads schedules from: the amateur league
 * scheduler while the user is in FTUE, the regular schedule model otherwise. UpdateMatchProvider
 * re-evaluates the choice and raises OnProviderChanged only when the provider reference actually
 * changes.
 */
using System;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Models
{
    public class MatchScheduleFacade : IMatchScheduleFacade
    {
        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public IMatchScheduleModel ScheduleModel { get; set; }
        
        [Inject]
        public IAmateurMatchScheduler AmateurLeagueScheduler { get; set; }

        private IMatchProvider _currentMatchProvider;

		public event Action OnProviderChanged;

        [PostConstruct]
        public void PostConstruct()
        {
            // Sets the initial provider so MatchProvider is non-null once injection completes.
            UpdateMatchProvider();
        }

        public void UpdateMatchProvider()
        {
            IMatchProvider newProvider;
            if (UserController.IsFTUE())
            {
                newProvider = AmateurLeagueScheduler;
            }
            else
            {
                newProvider = ScheduleModel;
            }

            // Returns early when the provider is unchanged, so repeated calls do not notify
            // listeners.
            if (_currentMatchProvider == newProvider)
                return;

            _currentMatchProvider = newProvider;
			if(OnProviderChanged != null)
            	OnProviderChanged ();
        }

       

        public IMatchProvider MatchProvider
        {
            get { return _currentMatchProvider; }
        }

        
    }
}
