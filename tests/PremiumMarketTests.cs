using System.IO;
using System.Linq;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class PremiumMarketTests
    {
        private const string Market = "Canvas/Root/TransferMarket(Clone)/";
        private const string Detail = "Canvas/PopUp/PremiumDetail(Clone)/";

        // A joined player (with the given tokens) opens the transfer market from the menu and reads its tips.
        internal static string OpenMarket(GameSession session, int? tokens = null)
        {
            if (tokens != null)
            {
                var file = Path.Combine(session.ServerData, "user_new.json");
                var user = JObject.Parse(File.ReadAllText(file));
                user["gamestate"]["economy"]["tokens"] = tokens;
                File.WriteAllText(file, user.ToString());
            }
            session.StartJoined();
            session.Do("click Canvas/Navigation/Navigation(Clone)/PlayerTransferButton/button");
            session.WaitFor("FeatureTutorialSpeech(Clone)/NextButton");
            while (session.Screen().Contains("FeatureTutorialSpeech(Clone)/NextButton"))
            {
                session.Do("click Canvas/PopUp/FeatureTutorialSpeech(Clone)/NextButton");
            }
            return session.WaitFor("PlayerBiddingCell(Clone)");
        }

        // The market's scout tab, once its players show.
        private static string Scouts(GameSession session)
        {
            session.Do("click " + Market + "horizontalScroll/ButtonBar/ScoutButton");
            return session.WaitFor("PlayerPremiumCell(Clone)/PlayerName");
        }

        // The path of the list cell that shows the player's last name.
        internal static string Cell(string screen, string lastName)
        {
            var line = screen.Split('\n').First(l => l.EndsWith("layerName: \"" + lastName + "\""));
            return line.Substring(0, line.LastIndexOf('/'));
        }

        [Fact]
        public void AScoutedPlayerBoughtWithEnoughTokensJoinsTheSquadForHisPrice()
        {
            using (var session = new GameSession())
            {
                OpenMarket(session);
                var screen = Scouts(session);
                var cell = Cell(screen, "Ramos");
                Assert.Contains(cell + "/PriceContainer/Price: \"40\"", screen);

                session.Do("click " + cell);
                Assert.Contains(Detail + "hireButtonCost: \"40\"", session.WaitFor(Detail + "hireButton"));
                session.Do("click " + Detail + "hireButton");
                screen = session.WaitFor("PlayerPurchaseConfirm(Clone)/HeaderText");

                Assert.Contains("PlayerPurchaseConfirm(Clone)/DescriptionText: \"The player has joined your squad.\"", screen);
                Assert.Contains(session.Get<IUserTeam>().Players, p => p.ID == "s1" && p.lastName == "Ramos");
                Assert.Equal(50 - 40, session.Get<IEconomyModel>().token);
                Assert.Contains("Header(Clone)/TokensLabel: \"10\"", screen);
                Assert.Equal(10, AuctionTests.StoredEconomy(session, "tokens"));
            }
        }

        [Fact]
        public void WithTooFewTokensThePurchasePromptOpensAndNobodyIsBought()
        {
            using (var session = new GameSession())
            {
                OpenMarket(session, 39);
                var screen = Scouts(session);
                var squad = session.Get<IUserTeam>().Players.Count;

                session.Do("click " + Cell(screen, "Ramos"), "click " + Detail + "hireButton");
                screen = session.WaitFor("ModalPurchasePrompt(Clone)/title");

                Assert.Contains("ModalPurchasePrompt(Clone)/title: \"Not enough tokens\"", screen);
                Assert.Equal(squad, session.Get<IUserTeam>().Players.Count);
                Assert.Equal(39, session.Get<IEconomyModel>().token);
                Assert.DoesNotContain("PlayerPurchaseConfirm(Clone)", screen);
            }
        }

        [Fact]
        public void AHireTheServerRefusesShowsTheFailureAndKeepsTheSquad()
        {
            using (var session = new GameSession())
            {
                File.WriteAllText(Path.Combine(session.ServerData, "market_premium_hire.json"), "{}");
                OpenMarket(session);
                var screen = Scouts(session);
                var squad = session.Get<IUserTeam>().Players.Count;

                session.Do("click " + Cell(screen, "Ortiz"), "click " + Detail + "hireButton");
                screen = session.WaitFor("ModalFailure(Clone)/message");

                Assert.Contains("ModalFailure(Clone)/message: \"POST /market/premium/hire: The remote server returned an error: (400) Bad Request.\"", screen);
                Assert.DoesNotContain("PlayerPurchaseConfirm(Clone)", screen);
                Assert.Equal(squad, session.Get<IUserTeam>().Players.Count);
                Assert.Equal(50, session.Get<IEconomyModel>().token);
            }
        }

        [Fact]
        public void AFilterByPositionListsOnlyTheAuctionsOfThatPosition()
        {
            using (var session = new GameSession())
            {
                var screen = OpenMarket(session);
                Assert.Contains("playerName: \"Jansen\"", screen);

                session.Do("click " + Market + "filterButton");
                session.WaitFor("TransferFilter(Clone)/MC_Toggle");
                session.Do("click Canvas/PopUp/TransferFilter(Clone)/MC_Toggle");
                Assert.Contains("TransferFilter(Clone)/amountPlayers: \"4 Players\"", session.Screen());
                session.Do("click Canvas/PopUp/TransferFilter(Clone)/confirmButton", "wait 0.5");
                screen = session.Screen();

                // Open auctions of other positions go; the user's own auctions (won, lost, bid on) stay listed.
                Assert.Contains("playerName: \"Visser\"", screen);
                Assert.DoesNotContain("playerName: \"Jansen\"", screen);
                Assert.Contains("playerName: \"Dekker\"", screen);
            }
        }
    }
}
