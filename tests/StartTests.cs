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
                Assert.Contains("ModalSubmitTeamName(Clone)/TeamNameInputField", screen);
            }
        }
    }
}
