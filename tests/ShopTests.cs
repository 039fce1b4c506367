using System.IO;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;
using Alsanor.Services.InAppPurchase;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class ShopTests
    {
        private const string Products = "Canvas/Root/Shop(Clone)/ProductContainer/";
        private const string Header = "Canvas/Header/Header(Clone)/";

        // The joined player on the dashboard, past the closing notice; purchases closed or open as the config copy says.
        private static GameSession Dashboard(bool purchasesClosed)
        {
            var session = new GameSession();
            if (!purchasesClosed)
            {
                OpenPurchases(session);
            }
            session.StartJoined();
            session.WaitFor("Dashboard(Clone)");
            return session;
        }

        // The server's config copy opens real-money purchases.
        private static void OpenPurchases(GameSession session)
        {
            var config = Path.Combine(session.ServerData, "config.json");
            File.WriteAllText(config, File.ReadAllText(config).Replace("\"bacon_shutdown_show_iap\":true", "\"bacon_shutdown_show_iap\":false"));
        }

        [Fact]
        public void SoftCurrencyProductGivesWhatTheShopConfigSaysAndTakesItsPrice()
        {
            using (var session = Dashboard(true))
            {
                var binder = session.Host.Init.InjectionBinder;
                var economy = binder.GetInstance<IEconomyModel>();
                var product = binder.GetInstance<IProductModel>().GetProductById("cards_small");
                Assert.Equal((EconomyType.coins, 5000f, 3), (product.CostType, product.Cost, product.Gain));
                int coins = economy.coins;

                session.Do("click " + Header + "CardsButton");
                session.WaitFor("cards_small/BuyButton");
                session.Do("click " + Products + "cards_small/BuyButton");

                Assert.Contains("You got 3 training cards!", session.WaitFor("You got"));
                Assert.Equal(coins - 5000, economy.coins);
                Assert.Equal(3, binder.GetInstance<IUnopenedCardsModel>().CardsToUncover.Count);

                // Opened on the training screen, the pack's cards (passing, tackling, finishing) become training cards.
                session.WaitGone("ModalSuccess(Clone)");
                session.Do("click Canvas/Navigation/Navigation(Clone)/TrainingButton/button");
                session.WaitFor("UnopenedCardsButton");
                session.Do("click Canvas/Root/CardTraining(Clone)/UnopenedCardsButton");
                session.WaitFor("UncoverTrainingCards(Clone)/UncoverAllCardsButton");
                session.Do("click Canvas/PopUp/UncoverTrainingCards(Clone)/UncoverAllCardsButton", "wait 1", "click Canvas/PopUp/UncoverTrainingCards(Clone)/CloseButton");
                var cards = binder.GetInstance<ICardModel>();
                session.WaitUntil(() => cards.AmountOfType(CardType.passing) == 2 + 1);
                Assert.Equal((3, 2, 2), (cards.AmountOfType(CardType.passing), cards.AmountOfType(CardType.tackling), cards.AmountOfType(CardType.finishing)));
                Assert.Empty(binder.GetInstance<IUnopenedCardsModel>().CardsToUncover);

                // The config closes real-money purchases: the tokens shop shows that instead.
                session.WaitGone("ModalSuccess(Clone)");
                session.Do("click " + Header + "TokensButton");
                Assert.Contains("Purchases are no longer available.", session.WaitFor("GameStopped(Clone)"));
                Assert.DoesNotContain("rtg.tokens.50", session.Screen());
            }
        }

        [Fact]
        public void ShopUnderAClosedShopStillSellsItsPacks()
        {
            using (var session = new GameSession())
            {
                JoinedGame.Start(session, state => state["economy"]["coins"] = 1000);
                session.Do("click " + Header + "CardsButton");
                session.WaitFor("cards_small/BuyButton");

                // A pack too dear: the prompt's way to coins opens the coins shop over the cards shop; 10 tokens buy 10,000 coins there.
                session.Do("click " + Products + "cards_small/BuyButton");
                session.WaitFor("ModalPurchasePrompt(Clone)/confirmButton");
                session.Do("click Canvas/PopUp/ModalPurchasePrompt(Clone)/confirmButton");
                session.WaitFor("coins_small/BuyButton");
                session.Do("click Canvas/Root/Shop(Clone)#2/ProductContainer/coins_small/BuyButton");
                session.WaitFor("You got 10000 coins!");
                session.WaitGone("ModalSuccess(Clone)");
                session.Do("click Canvas/Root/Shop(Clone)#2/CloseButton");
                session.WaitGone("Shop(Clone)#2");

                session.Do("click " + Products + "cards_small/BuyButton");
                Assert.Contains("You got 3 training cards!", session.WaitFor("You got"));
                Assert.Equal(11000 - 5000, session.Get<IEconomyModel>().coins);
            }
        }

        [Fact]
        public void RealMoneyProductDuringTheOnboardingGoesToTheStore()
        {
            using (var session = new GameSession())
            {
                OpenPurchases(session);
                session.Start();
                session.NameTeam("Glory Town");
                OnboardingTests.Collect(session, "Great name!");
                OnboardingTests.ClosePreview(session);
                int tokens = session.Get<IEconomyModel>().token;

                session.Do("click " + Header + "TokensButton");
                session.WaitFor("rtg.tokens.50/BuyButton");
                session.Do("click " + Products + "rtg.tokens.50/BuyButton");

                Assert.Contains("The purchase was not paid", session.WaitFor("ModalFailure(Clone)"));
                Assert.Equal(tokens, session.Get<IEconomyModel>().token);
            }
        }

        [Fact]
        public void RealMoneyProductIsCreditedOnlyWhenPaidAndValidated()
        {
            using (var session = Dashboard(false))
            {
                var economy = session.Get<IEconomyModel>();
                int tokens = economy.token;
                session.Do("click " + Header + "TokensButton");
                session.WaitFor("rtg.tokens.50/BuyButton");

                // The purchasing stand-in answers unpaid.
                session.Do("click " + Products + "rtg.tokens.50/BuyButton");
                Assert.Contains("The purchase was not paid", session.WaitFor("ModalFailure(Clone)"));
                session.WaitGone("ModalFailure(Clone)");

                // Paid, but the server refuses the receipt.
                StubStore.PayNextPurchase = true;
                session.Do("click " + Products + "rtg.tokens.50/BuyButton");
                var refused = session.WaitFor("ModalFailure(Clone)");
                Assert.Contains("The purchase failed", refused);
                Assert.DoesNotContain("not paid", refused);
                session.WaitGone("ModalFailure(Clone)");
                Assert.Equal(tokens, economy.token);

                // Paid and validated: the server's answer credits the product.
                File.WriteAllText(Path.Combine(session.ServerData, "payments_validate.json"), "{\"rtg.tokens.50\":{\"economy\":{\"tokens\":\"$add:50\"}}}");
                StubStore.PayNextPurchase = true;
                session.Do("click " + Products + "rtg.tokens.50/BuyButton");
                Assert.Contains("You got 50 tokens!", session.WaitFor("You got"));
                Assert.Equal(tokens + 50, economy.token);
            }
        }
    }
}
