using System.IO;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class ErrorScreenTests
    {
        [Fact]
        public void NoInternetPopupRepeatsTheRequestWhenTheServerIsBack()
        {
            using (var session = new GameSession())
            {
                session.JoinedPlayer();
                session.Start();
                session.WaitFor("GameStopped(Clone)/ContinueButton");
                session.Do("click Canvas/PopUp/GameStopped(Clone)/ContinueButton");

                session.StopServer();
                session.Do("click Canvas/Navigation/Navigation(Clone)/CompetitionsButton/button");
                var screen = session.WaitFor("ModalNoInternet(Clone)/RetryButton");
                Assert.Contains("ModalNoInternet(Clone)/RetryButton/Label: \"Retry\"", screen);
                Assert.DoesNotContain("FC Nordhafen", screen);

                session.StartServer();
                session.Do("click Canvas/PopUp/ModalNoInternet(Clone)/RetryButton");
                screen = session.WaitFor("FC Nordhafen");
                Assert.Contains("LeagueTableCell(Clone)/TeamNameLabel: \"FC Nordhafen\"", screen);
                Assert.DoesNotContain("ModalNoInternet(Clone)", screen);
            }
        }

        [Fact]
        public void AServerFailureOpensTheFatalErrorScreenWhoseRetryRestartsTheGame()
        {
            using (var session = new GameSession())
            {
                var schedules = Path.Combine(session.ServerData, "schedules.json");
                var served = File.ReadAllText(schedules);
                File.WriteAllText(schedules, "{\"_status\":500,\"error\":\"internal error\"}");
                session.JoinedPlayer();
                session.Start();

                var screen = session.WaitFor("ModalFatalError(Clone)");
                Assert.Contains("ModalFatalError(Clone)/ContentLabel: \"", screen);
                Assert.DoesNotContain("Next match:", screen);

                File.WriteAllText(schedules, served);
                session.Do("click Canvas/PopUp/ModalFatalError(Clone)/Retrybutton");
                screen = session.WaitFor("Next match:");
                Assert.Contains("Dashboard(Clone)/matchBox/time: \"Next match:", screen);
                Assert.DoesNotContain("ModalFatalError(Clone)", screen);
            }
        }
    }
}
