using System.IO;
using Alsanor.RoadToGlory.Net.Http;
using UnityEngine;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class ErrorScreenTests
    {
        [Fact]
        public void OneRetrySendsTwoRequestsLostTogetherAndTheGameGoesOn()
        {
            using (var session = new GameSession())
            {
                session.StartJoined();
                var completed = false;
                session.Get<IBackendService>().OnCompletedAllActiveRequests += () => completed = true;

                session.StopServer();
                session.Do("click Canvas/Navigation/Navigation(Clone)/CompetitionsButton/button");
                session.WaitFor("ModalNoInternet(Clone)/RetryButton");
                // Back from the background, the events are asked for while the popup is up: lost as well.
                session.Do("pause", "resume", "wait 1");
                // The server comes back with a promotion event and a renamed club: the repeated requests bring both.
                File.WriteAllText(Path.Combine(session.ServerData, "events.json"), "[{\"id\":\"ev1\",\"type\":\"league_progression\",\"payload\":{\"season_number\":1,"
                    + "\"position\":1,\"previous_level\":1,\"current_level\":2,\"rewards\":{\"coins\":5000,\"tokens\":10}}}]");
                var league = Path.Combine(session.ServerData, "league.json");
                File.WriteAllText(league, File.ReadAllText(league).Replace("FC Nordhafen", "SC Westufer"));
                session.StartServer();
                session.Do("click Canvas/PopUp/ModalNoInternet(Clone)/RetryButton");

                var screen = session.WaitFor("SeasonProgression(Clone)/TitleLabel");
                Assert.Contains("SeasonProgression(Clone)/TitleLabel: \"Promoted!\"", screen);
                Assert.Contains("LeagueTableCell(Clone)/TeamNameLabel: \"SC Westufer\"", session.WaitFor("SC Westufer"));
                session.WaitUntil(() => completed);
                Assert.True(completed);
            }
        }

        [Fact]
        public void AServerThatWantsANewerClientShowsTheForceUpdateScreenWhoseButtonOpensTheStore()
        {
            using (var session = new GameSession())
            {
                session.StartJoined();

                // The server comes back wanting a newer client than the game's 1.0.0.
                session.StopServer();
                session.StartServer("--min-client-version 2.0");
                session.Do("click Canvas/Navigation/Navigation(Clone)/CompetitionsButton/button");
                var screen = session.WaitFor("ForceUpdate(Clone)/UpdateButton");
                Assert.Contains("ForceUpdate(Clone)/Title: \"Update required\"", screen);
                Assert.DoesNotContain("ModalFatalError(Clone)", screen);

                session.Do("click Canvas/PopUp/ForceUpdate(Clone)/UpdateButton");
                Assert.Contains("market://details?id=road.to.glory", Application.OpenedURLs);
            }
        }

        [Fact]
        public void AServerFailureOpensTheFatalErrorScreenWhoseRetryRestartsIntoTheShutdownCheck()
        {
            using (var session = new GameSession())
            {
                var league = Path.Combine(session.ServerData, "league.json");
                var served = File.ReadAllText(league);
                File.WriteAllText(league, "{\"_status\":500,\"error\":\"internal error\"}");
                session.JoinedPlayer();
                session.Start();

                var screen = session.WaitFor("ModalFatalError(Clone)");
                Assert.Contains("ModalFatalError(Clone)/ContentLabel: \"", screen);
                Assert.DoesNotContain("Next match:", screen);

                // The first start kept the config's past shutdown date: the restart stops at it, as a second start does.
                File.WriteAllText(league, served);
                session.Do("click Canvas/PopUp/ModalFatalError(Clone)/Retrybutton");
                screen = session.WaitFor("GameStopped(Clone)");
                Assert.Contains("GameStopped(Clone)/Message: \"Road to Glory has been shut down. Thank you for playing!\"", screen);
                Assert.DoesNotContain("GameStopped(Clone)/ContinueButton", screen);
                Assert.DoesNotContain("ModalFatalError(Clone)", screen);
                Assert.DoesNotContain("Next match:", screen);
            }
        }
    }
}
