using Xunit;
using Xunit.Abstractions;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class DashboardTests
    {
        private readonly ITestOutputHelper _output;

        public DashboardTests(ITestOutputHelper output)
        {
            _output = output;
        }

        [Fact]
        public void JoinedPlayerSeesTheDashboard()
        {
            using (var session = new GameSession())
            {
                session.JoinedPlayer();
                session.Start(6f);

                var screen = session.Screen();
                _output.WriteLine(screen);
                Assert.Contains("Dashboard(Clone)", screen);
            }
        }
    }
}
