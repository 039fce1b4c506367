using System.Linq;
using Alsanor.Tracking;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class TrackingTests
    {
        private const string NameModal = "Canvas/PopUp/ModalSubmitTeamName(Clone)";

        [Fact]
        public void OnboardingStepsReachTheAnalyticsAsFunnelEvents()
        {
            using (var session = new GameSession())
            {
                Tracking.Events.Clear();
                session.Start();
                session.WaitFor(NameModal + "/ContinueButton");
                session.Do("click " + NameModal + "/ContinueButton", "click " + NameModal + "/ContinueButton",
                    "type " + NameModal + "/TeamNameInputField x", "click " + NameModal + "/SubmitButton",
                    "type " + NameModal + "/TeamNameInputField Glory Town", "click " + NameModal + "/SubmitButton");
                session.WaitFor("ModalFtueCollect(Clone)/CollectButton");
                session.Do("click Canvas/PopUp/ModalFtueCollect(Clone)/CollectButton");
                session.WaitFor("ModalFtuePreview(Clone)/closeButton");
                session.Do("click Canvas/PopUp/ModalFtuePreview(Clone)/closeButton", "click Canvas/Navigation/Navigation(Clone)/MatchlistButton/button");

                var funnel = Tracking.Events.Where(e => e.Name == "funnel").ToList();
                Assert.Equal(new[]
                {
                    "004_intro_video_started", "007_intro_video_end", "010_coach_welcome_next", "020_coach_what_name_next",
                    "030_team_name_save", "041_team_name_error", "030_team_name_save", "040_team_name_saved",
                    "050_coach_start_match_next", "051_01enter_matches",
                }, funnel.Select(e => (string)e.Parameters["step_name"]));
                var saved = funnel.Single(e => (string)e.Parameters["step_name"] == "040_team_name_saved").Parameters;
                Assert.Equal(40, saved["step_number"]);
                Assert.Equal("Glory Town", saved["st1"]);
                Assert.Equal("x", funnel[5].Parameters["st1"]);
                Assert.Equal(21000, funnel.Last().Parameters["coins"]);
            }
        }
    }
}
