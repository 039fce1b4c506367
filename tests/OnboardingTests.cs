using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.Tracking;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class OnboardingTests
    {
        private const string Intro = "Canvas/PopUp/ModalSubmitTeamName(Clone)/InformationTransform/";
        private const string Popup = "Canvas/PopUp/ModalSubmitTeamName(Clone)/SubmitTeamNameTransform/";
        private const string Menu = "Canvas/Navigation/Navigation(Clone)/";
        private const string Squad = "Canvas/Root/SquadTactics(Clone)/";
        private const string Market = "Canvas/Root/TransferMarket(Clone)/horizontalScroll/";

        [Fact]
        public void NewPlayerNamesHisTeamAndPlaysTheOnboardingTasksInOrder()
        {
            using (var session = new GameSession())
            {
                // The server's league match m2 kicks off 8 seconds after the join: it goes live in the match list left open since the onboarding.
                var schedules = System.IO.Path.Combine(session.ServerData, "schedules.json");
                System.IO.File.WriteAllText(schedules, System.IO.File.ReadAllText(schedules).Replace("\"match_time\":\"$date:now+3600\"", "\"match_time\":\"$date:now+8\""));
                session.Start();
                // The name can be typed only once the coach's intro is tapped through.
                Assert.DoesNotContain("TeamNameInputField", session.WaitFor(Intro + "ContinueButton"));
                session.Do("click " + Intro + "ContinueButton");
                Assert.DoesNotContain("TeamNameInputField", session.Screen());
                session.Do("click " + Intro + "ContinueButton");
                Assert.DoesNotContain("ContinueButton", session.Screen());
                session.Do("click " + Popup + "SubmitButton");
                Assert.Contains("ValidationWarningLabel: \"The name is too short.\"", session.Screen());
                Assert.Contains("\"The name is too long.\"", session.Do("type " + Popup + "TeamNameInputField Glory Town United FC", "screen"));
                Assert.Contains("\"Use only one space between words.\"", session.Do("type " + Popup + "TeamNameInputField Glory  Town", "screen"));
                Assert.Contains("\"Use letters and numbers only.\"", session.Do("type " + Popup + "TeamNameInputField Glory#Town", "screen"));
                Assert.DoesNotContain("ValidationWarningLabel", session.Do("type " + Popup + "TeamNameInputField O'Neil-Town", "screen"));

                session.Do("type " + Popup + "TeamNameInputField Glory Town", "click " + Popup + "SubmitButton");
                Assert.Contains("ModalSavedTeamName(Clone)/TeamNameLabel: \"Glory Town\"", session.Screen());
                Assert.Contains("RewardAmountLabel: \"1000\"", Collect(session, "Great name!"));
                Assert.Contains("Time for your first match", ClosePreview(session));
                Assert.Equal(21000, session.Get<IEconomyModel>().coins);

                PlayMatch(session, 1);
                Collect(session, "First win! Well done.");
                Assert.Contains("Choose a tactic", ClosePreview(session));
                session.Do("click " + Menu + "SquadButton/button");
                session.WaitFor(Squad + "TacticsButton");
                session.Do("click " + Squad + "TacticsButton");
                session.WaitFor("TacticsSelect(Clone)/PressingButton");
                session.Do("click Canvas/PopUp/TacticsSelect(Clone)/PressingButton", "click Canvas/PopUp/TacticsSelect(Clone)/OkButton");
                Collect(session, "Tactic set!");

                ClosePreview(session);
                PlayMatch(session, 2);
                Collect(session, "Another win!");
                ClosePreview(session);
                var detail = "Canvas/PopUp/TrainingPlayerDetail(Clone)/";
                session.Do("click " + Menu + "TrainingButton/button");
                session.WaitFor("PlayerTrainCell(Clone)");
                session.Do("click Canvas/Root/CardTraining(Clone)/PlayerTableView/content/PlayerTrainCell(Clone)");
                session.WaitFor(detail + "cardsScrollList/content/passing");
                session.Do("click " + detail + "cardsScrollList/content/passing", "click " + detail + "cardsScrollList/content/passing", "click " + detail + "OkButton");
                Collect(session, "Your player got better!");

                ClosePreview(session);
                PlayMatch(session, 3);
                Collect(session, "Three wins in a row!");
                ClosePreview(session);
                session.Do("click " + Menu + "DrillButton/button");
                session.WaitFor("DrillOptionButtonCell(Clone)");
                session.Do("click Canvas/Root/TeamDrills(Clone)/DrillOptionButtonsVerticalList/DrillOptionButtonCell(Clone)");
                session.WaitFor("TeamDrillsDetail(Clone)/DrillButton");
                var keeper = session.Get<IUserTeam>().PlayerByID("u1");
                var condition = keeper.condition;
                session.Do("click Canvas/PopUp/TeamDrillsDetail(Clone)/DrillButton");
                Collect(session, "Drill done!");
                // The drill costs the condition the config names (train.generic_GK.condition: 5).
                Assert.Equal(condition - 5, keeper.condition);

                PlayMatch(session, 4);
                Collect(session, "Well played!");
                ClosePreview(session);
                session.Do("click " + Menu + "PlayerTransferButton/button");
                Assert.Contains("Welcome to the transfer market!", session.WaitFor("FeatureTutorialSpeech(Clone)/NextButton"));
                session.Do("click Canvas/PopUp/FeatureTutorialSpeech(Clone)/NextButton", "click Canvas/PopUp/FeatureTutorialSpeech(Clone)/NextButton");
                Assert.Contains(Market + "ButtonBar/AuctionsButton [button] (disabled)", session.WaitFor("PlayerPremiumCell(Clone)#2"));
                session.Do("click " + Market + "ScrollSnap/content/premiumList/content/PlayerPremiumCell(Clone)#2");
                session.WaitFor("PremiumDetail(Clone)/hireButton");
                session.Do("click Canvas/PopUp/PremiumDetail(Clone)/hireButton");
                Collect(session, "Welcome to your new player!");

                session.Do("click Canvas/PopUp/PlayerPurchaseConfirm(Clone)/ToSquadButton");
                Assert.Contains("Put your new player into the lineup.", ClosePreview(session));
                session.Do("click " + Squad + "BenchButton", "drag " + Squad + "BenchView/BenchScrollList/content/BenchPlayerCell(Clone) " + Squad + "SquadPlayersContainer/SquadPlayer(Clone)#10",
                    "click " + Squad + "SaveFormationView/applyChangesButton");
                Collect(session, "Your new player is in the team!");

                PlayMatch(session, 5);
                Collect(session, "Great result!");
                session.Do("click " + Menu + "DashboardButton/button");
                session.WaitFor("Dashboard(Clone)/collectedButton");
                Click(session, "Canvas/Root/Dashboard(Clone)/collectedButton");
                Collect(session, "Money collected!");

                PlayMatch(session, 6);
                Collect(session, "You did it! Promotion earned.");

                // The onboarding ends: the local game state joins the server, the promotion contract shows what the join gave
                // (the stand-in's user_join.json: +5000 coins, +10 tokens), the newspaper the league table loaded after the join.
                var contract = session.WaitFor("FtuePromotionContract(Clone)/SignButton");
                Assert.Contains("Your first professional contract", contract);
                Assert.Contains("RewardListView/CoinsLabel: \"5,000\"", contract);
                Click(session, "Canvas/PopUp/FtuePromotionContract(Clone)/SignButton");
                var newspaper = session.WaitFor("FtuePromotionNewspaper(Clone)/TitleLabel");
                Assert.Contains("Rising club makes headlines!", newspaper);
                Assert.Contains("SimpleLeagueCell(Clone)#2/TeamNameLabel: \"Glory Town\"", newspaper);
                Click(session, "Canvas/PopUp/FtuePromotionNewspaper(Clone)");
                Assert.False(session.Get<IUserController>().IsFTUE());
                // The join's answer brings the premium market's next scouts (user_join.json).
                Assert.True(session.Get<IPremiumTransferMarket>().GetExpiryDate() > session.Get<ITimeUtil>().CurrentTime);
                var user = ServerUser();
                Assert.Equal("Glory Town", (string)user["team_name"]);
                Assert.Equal(session.Get<IEconomyModel>().coins, (int)user["gamestate"]["economy"]["coins"]);
                Assert.Equal("5,5", (string)user["gamestate"]["team"]["formation"]["s2"]);

                // The match list's tips, then the default commands (BindSignals): a tactic now goes to the server.
                Assert.Contains("These are your upcoming matches.", session.WaitFor("MultiStepTutorial(Clone)/ContinueButton"));
                for (var tip = 0; tip < 3; tip++)
                {
                    Click(session, "Canvas/PopUp/MultiStepTutorial(Clone)/ContinueButton");
                }
                var live = WaitForMatch(session, @"\S*MatchListCell\(Clone\)(#\d+)?(?=/awayTeamName: ""SV Eichenau"")") + "/MatchStateIndicator/ActionContainer/ActionLabel: \"Watch live\"";
                var list = session.WaitFor(live);
                Assert.Contains(live, list);
                var cup = WaitForMatch(session, @"\S*MatchListCell\(Clone\)(#\d+)?(?=/awayTeamName: ""Blau-Weiss Talheim"")");
                Assert.DoesNotContain(cup + "/MatchStateIndicator/", list);
                session.Do("click " + Menu + "SquadButton/button");
                session.WaitFor(Squad + "TacticsButton");
                Click(session, Squad + "TacticsButton");
                session.WaitFor("TacticsSelect(Clone)/CounterAttackButton");
                session.Do("click Canvas/PopUp/TacticsSelect(Clone)/CounterAttackButton", "click Canvas/PopUp/TacticsSelect(Clone)/OkButton");
                session.WaitFor("ModalSuccess(Clone)");
                Assert.Equal("counter", (string)ServerUser()["gamestate"]["team"]["tactic"]);

                // The transfer market kept since the onboarding locked its tabs: it opens on the auctions, both tabs switch and the
                // extended funnel hears of each, a scout is hired and a bid placed, and the menu still answers.
                Tracking.Events.Clear();
                session.WaitGone("ModalSuccess(Clone)");
                Click(session, Menu + "PlayerTransferButton/button");
                var screen = session.WaitFor("PlayerBiddingCell(Clone)");
                Assert.DoesNotContain("PlayerPremiumCell(Clone)", screen);
                Click(session, Market + "ButtonBar/ScoutButton");
                screen = session.WaitFor("PlayerPremiumCell(Clone)");
                Assert.DoesNotContain("PlayerBiddingCell(Clone)", screen);
                Click(session, PremiumMarketTests.Cell(screen, "Ramos"));
                Click(session, "Canvas/PopUp/PremiumDetail(Clone)/hireButton");
                Click(session, "Canvas/PopUp/PlayerPurchaseConfirm(Clone)/CloseButton");
                Assert.Contains(session.Get<IUserTeam>().Players, p => p.lastName == "Ramos");
                Click(session, Market + "ButtonBar/AuctionsButton");
                var dekker = PremiumMarketTests.Cell(session.WaitFor("playerName: \"Dekker\""), "Dekker");
                Click(session, dekker + "/LosingButton");
                Assert.DoesNotContain(dekker + "/LosingButton", session.WaitFor(dekker + "/LeaderButton"));
                var steps = Tracking.Events.Where(e => e.Name == "funnel").Select(e => (string)e.Parameters["step_name"]).ToList();
                Assert.Contains("840_transfer_market_enter_auction", steps);
                Assert.Contains("860_transfer_market_enter_scouting", steps);
                Click(session, Menu + "MatchlistButton/button");
                Assert.DoesNotContain("TransferMarket(Clone)", session.WaitFor("MatchList(Clone)/matchList"));
            }
        }

        internal static string Collect(GameSession session, string message)
        {
            var screen = session.WaitFor("ModalFtueCollect(Clone)/CollectButton");
            Assert.True(screen.Contains(message), message + " not on screen: " + screen);
            Click(session, "Canvas/PopUp/ModalFtueCollect(Clone)/CollectButton");
            return screen;
        }

        internal static string ClosePreview(GameSession session)
        {
            var screen = session.WaitFor("ModalFtuePreview(Clone)/closeButton");
            Click(session, "Canvas/PopUp/ModalFtuePreview(Clone)/closeButton");
            return screen;
        }

        // The amateur league's match against "Amateur N" from the match list, skipped to its result.
        internal static void PlayMatch(GameSession session, int opponent)
        {
            session.Do("click " + Menu + "MatchlistButton/button");
            session.Do("click " + WaitForMatch(session, @"\S*MatchListCell\(Clone\)(#\d+)?(?=/awayTeamName: ""Amateur " + opponent + @""")") + "/middleButton");
            session.WaitFor("LiveMatch(Clone)/closeButton");
            session.Do("click Canvas/PopUp/LiveMatch(Clone)/closeButton");
            session.Do("click " + WaitForMatch(session, @"\S*PostMatch\(Clone\)(#\d+)?/closeButton"));
        }

        // A click as soon as the view takes it (views opening do not).
        internal static void Click(GameSession session, string path)
        {
            for (var i = 0; i < 100 && session.Do("click " + path) != "ok"; i++)
            {
                session.Host.Wait(0.2f);
            }
        }

        // The first text on screen that the pattern finds, waiting for it as WaitFor does.
        internal static string WaitForMatch(GameSession session, string pattern)
        {
            var found = Regex.Match(session.Screen(), pattern);
            for (var i = 0; i < 100 && !found.Success; i++)
            {
                session.Host.Wait(0.2f);
                System.Threading.Thread.Sleep(20);
                found = Regex.Match(session.Screen(), pattern);
            }
            Assert.True(found.Success, pattern + " not on screen: " + session.Screen());
            return found.Value;
        }

        internal static JObject ServerUser()
        {
            using (var client = new HttpClient())
            {
                return JObject.Parse(client.GetStringAsync(Environment.GetEnvironmentVariable("ROADTOGLORY_BACKEND_URL") + "/user").Result);
            }
        }

    }
}
