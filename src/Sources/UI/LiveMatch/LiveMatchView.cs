/*
 * Holds the inspector-assigned references of the live match popup, which its mediator fills and
 * listens to. The sub-views are handed to the mediator factory to get their own mediators.
 */
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.UI.LiveMatch
{
    public class LiveMatchView : MediatorView
    {
        [UnityEngine.Header ("Buttons")]
        public UnityEngine.UI.Button homeProfileButton;
        public UnityEngine.UI.Button awayProfileButton;
        public UnityEngine.UI.Button closeButton;

        [UnityEngine.Header("labels")]
        public TMPro.TextMeshProUGUI homeName;
        public TMPro.TextMeshProUGUI awayName;
        public TMPro.TextMeshProUGUI Time;
        public TMPro.TextMeshProUGUI CloseButtonLabel;
        
        [UnityEngine.Header("images")]
        public UnityEngine.UI.Image AwayTeamLogo;
        public UnityEngine.UI.Image HomeTeamLogo;
        
        [UnityEngine.Header("rating")]
        public RatingQualityView homeRating;
        public RatingQualityView awayRating;

        /// <summary>
        /// These four views are each passed to MediatorFactory.GetMediator in
        /// LiveMatchMediator.OnRegister.
        /// </summary>
        public Simulation.SimulationView SimulationView;
        public Simulation.Score.ScoreView ScoreView;
        public Simulation.MatchStats.MatchStatsView MatchStatsView;
        /// <summary>
        /// Driven by minute out of a 90 maximum.
        /// </summary>
        public RadialProgressBar RadialTimeProgressBar;
        public View.MatchTimelineView MatchTimelineView;

        public void OnValidate()
        {
        }

        /// <summary>
        /// Sets the two team name labels from the schedule's home and away teams.
        /// </summary>
        public void InitHeaderWithSchedule(MatchSchedule schedule, string competitionType)
        {
            homeName.text = schedule.HomeTeam.name;
            awayName.text = schedule.AwayTeam.name;
        }
    }
}
