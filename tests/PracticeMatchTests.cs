using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class PracticeMatchTests
    {
        private const string View = "Canvas/PopUp/SchedulePracticeMatch(Clone)/";

        [Fact]
        public void ChosenCandidateIsScheduledAndNoSecondPracticeMatchWhileItWaits()
        {
            using (var session = new GameSession())
            {
                MatchTests.OpenMatchList(session);
                session.Do("click Canvas/Root/MatchList(Clone)/schedulePracticeMatchButton");
                var local = session.WaitFor(View + "awayRating/RatingLabel");
                Assert.Contains(View + "awayTeam/NameLabel: \"TSV Lindenberg\"", local);
                Assert.Contains(View + "awayRating/RatingLabel: \"2.5\"", local);

                var national = session.Do("click Canvas/PopUp/FeatureTutorialSpeech(Clone)/NextButton", "click " + View + "nationalMatchToggle", "screen");
                Assert.Contains(View + "awayTeam/NameLabel: \"Union Westfeld\"", national);
                Assert.Contains(View + "awayRating/RatingLabel: \"3.5\"", national);

                // The opponent's profile.
                session.Do("click " + View + "awayProfileButton");
                Assert.Contains("UserProfile(Clone)/clubInfoTeamName: \"Union Westfeld\"", session.WaitFor("UserProfile(Clone)/clubInfoTeamName"));
                session.Do("click Canvas/PopUp/UserProfile(Clone)/closeButton");

                session.Do("click " + View + "scheduleButton");
                var list = session.WaitFor("league: \"NATIONAL PRACTICE\"");
                Assert.Contains("awayTeamName: \"Union Westfeld\"", list);
                Assert.DoesNotContain("SchedulePracticeMatch(Clone)", list);
                Assert.Contains("MatchList(Clone)/schedulePracticeMatchButton [button] (disabled)", list);
                Assert.Contains("MatchList(Clone)/schedulePracticeMatchLabel: \"Next practice match in 01:59:", list);

                // The practice match's own setup: its opponent and competition.
                session.Do("click " + OnboardingTests.WaitForMatch(session, @"\S*MatchListCell\(Clone\)(#\d+)?(?=/league: ""NATIONAL PRACTICE"")") + "/middleButton");
                var setup = session.WaitFor("MatchSetup(Clone)/awayName");
                Assert.Contains("MatchSetup(Clone)/awayName: \"Union Westfeld\"", setup);
                Assert.Contains("MatchSetup(Clone)/leagueLabel: \"National Practice\"", setup);
            }
        }
    }
}
