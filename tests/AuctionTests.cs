using System.IO;
using System.Linq;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Transfer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class AuctionTests
    {
        private const string Detail = "Canvas/PopUp/TransferDetail(Clone)/";

        [Fact]
        public void ABidOnARunningAuctionLeadsItAndCostsTheBidsTokens()
        {
            using (var session = new GameSession())
            {
                var screen = PremiumMarketTests.OpenMarket(session);
                var cell = PremiumMarketTests.Cell(screen, "Dekker");
                screen = session.WaitFor(cell + "/LosingButton/CostLabels[2]: \"2\"");
                Assert.Contains(cell + "/price: \"6,000\"", screen);

                session.Do("click " + cell);
                screen = session.WaitFor(Detail + "Bidders/BidderTeam-user-77");
                Assert.Contains(Detail + "BiddingStatusHeaderLabel: \"You are out of this round\"", screen);
                Assert.Contains(Detail + "AuctionButton/CostLabel: \"2\"", screen);
                session.Do("click " + Detail + "AuctionButton/Button");
                screen = session.WaitFor("You are leading");

                Assert.Contains(Detail + "BiddingStatusHeaderLabel: \"You are leading, others are bidding\"", screen);
                Assert.Contains(Detail + "Bidders/BidderTeam-user-1/Coins: \"6,000\"", screen);
                Assert.Contains(cell + "/LeaderButton [button]", screen);
                Assert.DoesNotContain(cell + "/LosingButton", screen);
                Assert.Equal(50 - 2, session.Get<IEconomyModel>().token);
                Assert.Contains("Header(Clone)/TokensLabel: \"48\"", screen);
                Assert.Equal(48, StoredEconomy(session, "tokens"));

                // The next round, where a rival bids first: the user's next bid, of the new coins, is answered and costs its tokens again.
                File.WriteAllText(Path.Combine(session.ServerData, "auction_messages.json"), "[{\"id\":\"m4\",\"type\":\"round_started\",\"auction_id\":\"a2\",\"round\":3,\"next_round_at\":\"$now+600\"},"
                    + "{\"id\":\"m5\",\"type\":\"status_update\",\"auction_id\":\"a2\",\"round\":3,\"next_bid_coins\":7000,\"next_bid_tokens\":2,\"bids\":[{\"team_id\":\"user-77\",\"coins\":6500}]}]");
                session.WaitFor("BidderTeam-user-77/Coins: \"6,500\"");
                session.Do("click " + Detail + "AuctionButton/Button");
                screen = session.WaitFor("BidderTeam-user-1/Coins: \"7,000\"");
                Assert.Contains(Detail + "BiddingStatusHeaderLabel: \"You are leading, others are bidding\"", screen);
                Assert.Contains("Header(Clone)/TokensLabel: \"46\"", screen);
            }
        }

        [Fact]
        public void JoiningAnAuctionCostsItsEntryTokens()
        {
            using (var session = new GameSession())
            {
                var screen = PremiumMarketTests.OpenMarket(session);
                session.Do("click " + PremiumMarketTests.Cell(screen, "Jansen"));
                Assert.Contains(Detail + "AuctionButton/CostLabel: \"1\"", session.WaitFor(Detail + "AuctionButton/Button"));
                session.Do("click " + Detail + "AuctionButton/Button");
                screen = session.WaitFor("You are in the auction");

                Assert.Contains("Header(Clone)/TokensLabel: \"49\"", screen);
                Assert.Equal(49, StoredEconomy(session, "tokens"));
                Assert.Equal(AuctionState.in_lobby, session.Get<IBiddingTransferMarket>().Players.First(p => p.PlayerData.lastName == "Jansen").State);
            }
        }

        [Fact]
        public void JoiningAnAuctionWithoutItsTokensOpensThePurchasePrompt()
        {
            using (var session = new GameSession())
            {
                var screen = PremiumMarketTests.OpenMarket(session, 0);
                session.Do("click " + PremiumMarketTests.Cell(screen, "Jansen"));
                Assert.Contains(Detail + "AuctionButton/MainLabel: \"Join\"", session.WaitFor(Detail + "AuctionButton/Button"));
                session.Do("click " + Detail + "AuctionButton/Button");

                Assert.Contains("ModalPurchasePrompt(Clone)/title: \"Not enough tokens\"", session.WaitFor("ModalPurchasePrompt(Clone)/title"));
                var jansen = session.Get<IBiddingTransferMarket>().Players.First(p => p.PlayerData.lastName == "Jansen");
                Assert.Equal(AuctionState.not_participating, jansen.State);
            }
        }

        [Fact]
        public void AWonAuctionFromTheServersEventsIsClaimedIntoTheSquad()
        {
            using (var session = new GameSession())
            {
                var screen = PremiumMarketTests.OpenMarket(session);
                var cell = PremiumMarketTests.Cell(screen, "Bakker");
                Assert.Contains(cell + "/price: \"5,000\"", screen);

                session.Do("click " + cell + "/WonButton");
                screen = session.WaitFor("PlayerPurchaseConfirm(Clone)/HeaderText");

                Assert.Contains(session.Get<IUserTeam>().Players, p => p.ID == "b5" && p.lastName == "Bakker");
                Assert.Equal(20000 - 5000, session.Get<IEconomyModel>().coins);
                Assert.Equal(15000, StoredEconomy(session, "coins"));
                Assert.DoesNotContain("playerName: \"Bakker\"", screen);
            }
        }

        [Fact]
        public void ALostAuctionIsDiscardedFromTheListAndItsTokensReclaimed()
        {
            using (var session = new GameSession())
            {
                var screen = PremiumMarketTests.OpenMarket(session);
                var cell = PremiumMarketTests.Cell(screen, "Smit");
                Assert.Contains(cell + "/ClaimAmountText: \"2\"", screen);

                session.Do("click " + cell + "/ClaimTokensButton");
                screen = session.WaitFor("Tokens reclaimed");

                Assert.Contains("ModalSuccess(Clone)/message: \"Tokens reclaimed\"", screen);
                Assert.DoesNotContain("playerName: \"Smit\"", screen);
                Assert.DoesNotContain(session.Get<IBiddingTransferMarket>().Players, p => p.PlayerData.ID == "b4");
                Assert.Equal(50 + 2, session.Get<IEconomyModel>().token);
                Assert.Equal(52, StoredEconomy(session, "tokens"));
            }
        }

        [Fact]
        public void AnAuctionEndingWhilePlayingBringsItsResult()
        {
            using (var session = new GameSession())
            {
                File.WriteAllText(Path.Combine(session.ServerData, "auction_messages.json"), "[]");
                var screen = PremiumMarketTests.OpenMarket(session);
                var cell = PremiumMarketTests.Cell(screen, "Dekker");
                Assert.Contains(cell + "/LosingButton", screen);

                // The server ends the auction: its message comes with the next poll, the result as an auction event.
                var dekker = JObject.Parse(File.ReadAllText(Path.Combine(session.ServerData, "market_bidding.json")))["b2"]["attributes"];
                var won = new JObject { ["id"] = "ae9", ["type"] = "auction_win", ["payload"] = new JObject { ["auction_id"] = "a2", ["claim_coins"] = 6000, ["player"] = dekker } };
                File.WriteAllText(Path.Combine(session.ServerData, "auction_events.json"), new JArray(won).ToString());
                File.WriteAllText(Path.Combine(session.ServerData, "auction_messages.json"), "[{\"id\":\"e1\",\"type\":\"auction_ended\",\"auction_id\":\"a2\",\"player_id\":\"b2\"}]");
                screen = session.WaitFor(cell + "/WonButton");

                Assert.Contains(cell + "/WonButton [button]", screen);
                Assert.Equal(AuctionState.auction_won, session.Get<IBiddingTransferMarket>().Players.First(p => p.PlayerData.ID == "b2").State);
            }
        }

        // The stored user's figure of that currency, as the server's next answer brings it.
        internal static int StoredEconomy(GameSession session, string currency)
        {
            return (int)JObject.Parse(session.Server("/user"))["gamestate"]["economy"][currency];
        }

        [Fact]
        public void ARoundOfTheUsersAuctionShowsTheBannerThatLeadsToTheMarket()
        {
            using (var session = new GameSession())
            {
                session.StartJoined();
                var screen = session.WaitFor("NotificationBanner(Clone)/MessageLabel");

                Assert.Contains("NotificationBanner(Clone)/MessageLabel: \"The auction for Dekker is running. Tap to go to the transfer market.\"", screen);
                session.Do("click Canvas/Notification/NotificationBanner(Clone)/BannerButton");
                screen = session.WaitFor("TransferMarket(Clone)");
                Assert.Contains("Header(Clone)/CurrentViewHeaderLabel: \"Transfer Market\"", screen);
                Assert.DoesNotContain("NotificationBanner(Clone)", screen);
            }
        }
    }
}
