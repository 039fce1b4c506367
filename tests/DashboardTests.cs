using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class DashboardTests
    {
        [Fact]
        public void JoinedPlayerSeesTheDashboard()
        {
            using (var session = new GameSession())
            {
                session.JoinedPlayer();
                session.Start();

                var screen = session.WaitFor("Dashboard(Clone)");
                Assert.Contains("Dashboard(Clone)", screen);
            }
        }
    }
}
