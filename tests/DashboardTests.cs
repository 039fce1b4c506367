using System.Diagnostics;
using System.IO;
using UnityEngine.Headless;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class DashboardTests
    {
        private const string Nav = "Canvas/Navigation/Navigation(Clone)/";
        private const string Header = "Canvas/Header/Header(Clone)/";

        // A joined player's start: the dashboard under the game-stopped notice (the config shows it), which he closes.
        private static string StartJoined(GameSession session)
        {
            session.StartJoined();
            return session.WaitFor("Dashboard(Clone)/leagueLabel");
        }

        [Fact]
        public void JoinedPlayerSeesTheDashboardWithTheEconomyLeaguePositionAndMenuMarks()
        {
            using (var session = new GameSession())
            {
                var screen = StartJoined(session);

                Assert.DoesNotContain("GameStopped(Clone)", screen);
                Assert.Contains(Header + "CurrentViewHeaderLabel: \"Dashboard\"", screen);
                Assert.Contains(Header + "CoinsLabel: \"20K\"", screen);
                Assert.Contains(Header + "TokensLabel: \"50\"", screen);
                Assert.Contains(Header + "ConditionLabel: \"3\"", screen);
                Assert.Contains(Header + "InjuryLabel: \"2\"", screen);
                Assert.Contains(Header + "CardsLabel: \"4\"", screen);
                Assert.Contains("Dashboard(Clone)/leagueLabel: \"2nd\"", screen);
                Assert.Contains("Dashboard(Clone)/collectedCash: \"500 / 5K\"", screen);
                Assert.Contains("Dashboard(Clone)/matchBox/awayTeamName: \"SV Eichenau\"", screen);
                Assert.Contains("Dashboard(Clone)/matchBox/time: \"Next match: <b>In ", screen);
                var form = HeadlessPlayer.Find("Canvas/Root/Dashboard(Clone)/formIconList[0]");
                Assert.Equal("icon_match-not-watched", form.GetComponent<UnityEngine.UI.Image>().sprite.name);
                Assert.False(HeadlessPlayer.Find("Canvas/Root/Dashboard(Clone)/formIconList[1]").activeSelf);
                Assert.Contains(Nav + "ManagementButton/dotMessage: \"Sign a sponsor\"", screen);
            }
        }

        [Fact]
        public void EachMenuButtonOpensItsScreenAndTheHeaderFollows()
        {
            using (var session = new GameSession())
            {
                StartJoined(session);
                var buttons = new[]
                {
                    ("MatchlistButton", "MatchList(Clone)", "Matches"),
                    ("SquadButton", "SquadTactics(Clone)", "Squad & Tactics"),
                    ("TrainingButton", "CardTraining(Clone)", "Player Training"),
                    ("DrillButton", "TeamDrills(Clone)", "Team Drills"),
                    ("PlayerTransferButton", "TransferMarket(Clone)", "Transfer Market"),
                    ("ManagementButton", "ClubManagement(Clone)", "Club Management"),
                    ("CompetitionsButton", "Competitions(Clone)", "Competitions"),
                    ("DashboardButton", "Dashboard(Clone)", "Dashboard"),
                };
                foreach (var (button, view, title) in buttons)
                {
                    session.Do("click " + Nav + "NavigationFooter/Button", "click " + Nav + button + "/button");
                    session.WaitFor("CurrentViewHeaderLabel: \"" + title + "\"");
                    var screen = session.Do("wait 0.5", "screen");

                    Assert.Contains("Canvas/Root/" + view + "/", screen);
                    Assert.Contains(Header + "CurrentViewHeaderLabel: \"" + title + "\"", screen);
                    Assert.True(HeadlessPlayer.Find(Nav + button + "/curentViewHighlight").activeSelf, button);
                }
                Assert.False(HeadlessPlayer.Find(Nav + "TrainingButton/curentViewHighlight").activeSelf);
            }
        }

        [Fact]
        public void CollectingMerchandiseAddsTheServersCoinsToTheHeader()
        {
            using (var session = new GameSession())
            {
                // What the server hands back for the collect: the 500 coins added and the sales counted from now.
                File.WriteAllText(Path.Combine(session.ServerData, "team_collect_merchandise.json"),
                    "{\"economy\":{\"coins\":20500,\"last_ticket_sales_collect\":\"$now\"}}");
                StartJoined(session);

                session.Do("click Canvas/Root/Dashboard(Clone)/collectedButton");
                var screen = session.WaitFor("CoinsLabel: \"20.5K\"");

                Assert.Contains(Header + "CoinsLabel: \"20.5K\"", screen);
                Assert.Contains("Dashboard(Clone)/collectedCash: \"0 / 5K\"", screen);
            }
        }

        [Fact]
        public void QuitOnTheExitPromptEndsTheProgram()
        {
            using (var session = new GameSession())
            {
                session.JoinedPlayer();
                var info = new ProcessStartInfo("dotnet", $"RoadToGlory.Host.dll \"{session.DataPath}\"")
                {
                    WorkingDirectory = System.AppContext.BaseDirectory,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                };
                using (var host = Process.Start(info))
                {
                    try
                    {
                        var watch = Stopwatch.StartNew();
                        while (!Send(host, "click Canvas/PopUp/GameStopped(Clone)/ContinueButton").EndsWith("ok") && watch.Elapsed.TotalSeconds < 30)
                        {
                        }
                        while (!(Send(host, "back") + Send(host, "wait 1") + Send(host, "screen")).Contains("ModalExitGame(Clone)/QuitButton") && watch.Elapsed.TotalSeconds < 30)
                        {
                        }
                        Send(host, "click Canvas/PopUp/ModalExitGame(Clone)/QuitButton");

                        Assert.True(host.WaitForExit(10000));
                        Assert.Equal(0, host.ExitCode);
                    }
                    finally
                    {
                        if (!host.HasExited)
                        {
                            host.Kill();
                        }
                    }
                }
            }
        }

        // A typed command to the host program; what it printed before it read the next line.
        private static string Send(Process host, string command)
        {
            host.StandardInput.WriteLine(command);
            host.StandardInput.WriteLine("end");
            var printed = "";
            for (var line = host.StandardOutput.ReadLine(); line != null && line != "unknown command: end"; line = host.StandardOutput.ReadLine())
            {
                printed += line;
            }
            return printed;
        }

        [Fact]
        public void BackButtonOnTheDashboardOpensTheExitDialogAndCancelClosesIt()
        {
            using (var session = new GameSession())
            {
                StartJoined(session);

                session.Do("back");
                var screen = session.WaitFor("ModalExitGame(Clone)");
                Assert.Contains("Canvas/PopUp/ModalExitGame(Clone)/QuitButton/Label: \"Quit\"", screen);

                session.Do("click Canvas/PopUp/ModalExitGame(Clone)/CancelButton", "wait 1");
                Assert.DoesNotContain("ModalExitGame(Clone)", session.Screen());
                Assert.Contains("Dashboard(Clone)", session.Screen());
            }
        }

        [Fact]
        public void BackButtonOnAScreenOpenedFromTheMenuGoesBackToTheDashboard()
        {
            using (var session = new GameSession())
            {
                StartJoined(session);

                session.Do("click " + Nav + "CompetitionsButton/button");
                session.WaitFor("Competitions(Clone)/LeagueView");
                session.Do("back");
                var screen = session.WaitFor("Dashboard(Clone)");
                Assert.DoesNotContain("Competitions(Clone)", screen);
            }
        }

        [Fact]
        public void DuringTheOnboardingALockedMenuButtonOpensTheLockNoticeAndTheTaskMarksItsButton()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.NameTeam("Glory Town");
                session.WaitFor("ModalFtueCollect(Clone)/CollectButton");
                session.Do("click Canvas/PopUp/ModalFtueCollect(Clone)/CollectButton");
                var screen = session.WaitFor("Win your first match");

                Assert.Contains(Nav + "DashboardButton/dotMessage: \"Win a match\"", screen);

                session.Do("click " + Nav + "NavigationFooter/Button");
                Assert.True(HeadlessPlayer.Find(Nav + "DrillButton/lockedOverlay").activeSelf);
                Assert.False(HeadlessPlayer.Find(Nav + "MatchlistButton/lockedOverlay").activeSelf);
                session.Do("click " + Nav + "DrillButton/button");
                screen = session.WaitFor("ModalFtueInfo(Clone)");
                Assert.Contains("ModalFtueInfo(Clone)/infoLabel: \"This feature is still locked. Finish your current task first.\"", screen);
                Assert.DoesNotContain("TeamDrills(Clone)", screen);
            }
        }
    }
}
