using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class StartTests
    {
        [Fact]
        public void NewPlayerIsAskedForATeamNameAfterTheIntro()
        {
            using (var session = new GameSession())
            {
                session.Start();

                var screen = session.WaitFor("ModalSubmitTeamName(Clone)");
                Assert.Contains("LoadingScreen(Clone)", screen);
                Assert.Contains("ModalSubmitTeamName(Clone)/InformationTransform/ContinueButton", screen);
            }
        }

        [Fact]
        public void SecondStartOfADataFolderShowsTheGameShutdownView()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.WaitFor("ModalSubmitTeamName(Clone)");

                session.Start();

                var screen = session.WaitFor("GameStopped(Clone)");
                Assert.Contains("GameStopped(Clone)/Message: \"Road to Glory has been shut down. Thank you for playing!\"", screen);
                Assert.DoesNotContain("GameStopped(Clone)/ContinueButton", screen);
                Assert.DoesNotContain("ModalSubmitTeamName(Clone)", screen);
            }
        }
    }
}
