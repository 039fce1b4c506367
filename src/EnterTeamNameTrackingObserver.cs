/*
 * Tracks the team-name tutorial task: the two introduction coach steps and each attempt to save a
 * team name. Both signals are subscribed in OnPostConstruct and removed in OnDestroy.
 */
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Tracking.Funnel.TaskObservers
{
    public class EnterTeamNameTrackingObserver : BaseFunnelTrackingObserver
    {
        [Inject]
        public TriedTeamNameChangeSignal TriedTeamNameChangeSignal { get; set; }
        
        [Inject]
        public SubmitTeamNameIntroductionProgressSignal SubmitTeamNameIntroductionProgressSignal { get; set; }

        protected override void OnPostConstruct()
        {
            TriedTeamNameChangeSignal.AddListener(TriedTeamNameChangeCallback);
            SubmitTeamNameIntroductionProgressSignal.AddListener(IntroductionProgressStep);
        }

        protected override void OnDestroy()
        {
            TriedTeamNameChangeSignal.RemoveListener(TriedTeamNameChangeCallback);
            SubmitTeamNameIntroductionProgressSignal.RemoveListener(IntroductionProgressStep);
        }
    
        /// <summary>
        /// Every attempt sends the save event, then exactly one of the saved or error events
        /// depending on succeeded. All three events carry the entered team name.
        /// </summary>
        private void TriedTeamNameChangeCallback(string teamName, bool succeeded)
        {
            Track ("030_team_name_save", teamName);
            TrackIfTrue(succeeded, "040_team_name_saved", teamName);
            TrackIfFalse(succeeded, "041_team_name_error", teamName);
        }
        
        /// <summary>
        /// Introduction steps are told apart by their localisation key; any key other than the two
        /// checked here sends nothing.
        /// </summary>
        private void IntroductionProgressStep(string locaKey)
        {
            TrackIfTrue(locaKey == "enter_name_introduction_1", "010_coach_welcome_next");
            TrackIfTrue(locaKey == "enter_name_introduction_2", "020_coach_what_name_next");
        }
    }
}
