using System.Net.Http;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.View;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class ClubTests
    {
        private const string Menu = "Canvas/Navigation/Navigation(Clone)/";
        private const string Club = "Canvas/Root/ClubManagement(Clone)/";
        private const string Tabs = Club + "HorizontalPager/ButtonBar/";
        private const string Pages = Club + "HorizontalPager/ScrollSnap/content/";
        private const string Jerseys = Pages + "JerseyCustomizationView/CustomizationKitGrid/_grid/";
        private const string Shirt = Pages + "SponsorshipView/SponsorCategoryList/content/SponsorCategoryView(Clone)";
        private const string Garage = "Canvas/PopUp/SponsorsDetail(Clone)/sponsorItemList/content/SponsorItemView(Clone)/";

        // The joined player, past the closing notice, opens the club management screen from the navigation menu.
        private static GameSession OpenClub()
        {
            var session = new GameSession();
            session.StartJoined();
            session.WaitFor("Dashboard(Clone)");
            session.Do("click Canvas/Navigation/Navigation(Clone)/NavigationFooter/Button");
            session.WaitFor("ManagementButton/button");
            session.Do("click Canvas/Navigation/Navigation(Clone)/ManagementButton/button");
            session.WaitFor("FeatureTutorialSpeech(Clone)/NextButton");
            session.Do("click Canvas/PopUp/FeatureTutorialSpeech(Clone)/NextButton");
            return session;
        }

        [Fact]
        public void ChosenJerseyAndEmblemAreStoredAndShownOnTheClubsProfile()
        {
            using (var session = OpenClub())
            {
                Assert.DoesNotContain("JerseyGridCell", session.Screen());
                Assert.Equal("ok", session.Do("click " + Tabs + "JerseysButton"));
                Assert.Equal("ok", session.Do("click " + Jerseys + "JerseyGridCell(Clone)#4"));
                Assert.Equal("ok", session.Do("click " + Jerseys + "JerseyGridCell(Clone)#4/HomeOrAwayOverlay/HomeKitButton"));
                Assert.Contains("Jersey changed!", session.WaitFor("Jersey changed!"));
                session.WaitGone("ModalSuccess(Clone)");
                Assert.Contains("JerseyGridCell(Clone)#4/HeaderLabel: \"Home jersey\"", session.Screen());
                Assert.Equal("ok", session.Do("click " + Tabs + "EmblemsButton"));
                Assert.Equal("ok", session.Do("click " + Pages + "EmblemCustomizationView/CustomizationKitGrid/_grid/EmblemGridCell(Clone)#6"));
                Assert.Contains("Emblem changed!", session.WaitFor("Emblem changed!"));

                var binder = session.Host.Init.InjectionBinder;
                var kit = binder.GetInstance<IUserCustomizationData>();
                Assert.Equal((3, 5), (kit.HomeJerseyId, kit.EmblemId));
                using (var client = new HttpClient())
                {
                    var user = LitJson.JsonMapper.ToObject(client.GetStringAsync(System.Environment.GetEnvironmentVariable("ROADTOGLORY_BACKEND_URL") + "/user").Result);
                    Assert.Equal((3, 5), ((int)user["customization"]["home_jersey"], (int)user["customization"]["emblem"]));
                }

                UserProfilesVO profiles = null;
                var own = binder.GetInstance<IUserController>().userID;
                binder.GetInstance<LoadUserProfileSignal>().Dispatch(new[] { own, "t2" }, loaded =>
                {
                    profiles = loaded;
                    binder.GetInstance<IViewManager>().OpenView(ViewType.user_profile, loaded);
                }, error => Assert.Fail(error.Message));
                var profile = session.WaitFor("statsOwnTeamName");
                Assert.Contains("statsOwnTeamName: \"Glory Town\"", profile);
                // The own column: the goals of the club in the league table, its pass rate (860 of 1120 passes).
                Assert.Contains("UserProfile(Clone)/goalsFor/statA: \"7.0\"", profile);
                Assert.Contains("UserProfile(Clone)/passPercent/statA: \"76.8\"", profile);
                var ownTeam = profiles.profiles.Find(profile => profile.team.ID == own).team;
                Assert.Equal((3, 5), (ownTeam.CustomizationData.HomeJerseyId, ownTeam.CustomizationData.EmblemId));
            }
        }

        [Fact]
        public void SignedSponsorHasRewardsToCollectAndCancellingCostsWhatTheConfigSays()
        {
            using (var session = OpenClub())
            {
                var sponsors = session.Get<ISponsorModel>();
                var economy = session.Get<IEconomyModel>();
                var config = sponsors.GetSponsorByCategoryAndType("shirt", "garage");
                session.Do("click " + Shirt);
                Assert.Contains("sponsorNameLabel: \"Garage\"", session.WaitFor("Garage"));
                session.Do("click " + Garage + "signButton");

                var screen = session.WaitFor("SponsorSigned(Clone)");
                Assert.Contains("SponsorSigned(Clone)/RewardListView/TokensLabel: \"" + config.SigningRewards[EconomyType.tokens] + "\"", screen);
                Assert.Equal(config.SigningRewards[EconomyType.tokens], sponsors.GetCollectableOfType(EconomyType.tokens));
                int cost = config.TerminateCostInit + config.ContractDuration * config.TerminateCostDaily;
                Assert.Contains(Garage + "skipButton/skipCostLabel: \"" + cost + "\"", screen);
                session.Do("click Canvas/PopUp/SponsorSigned(Clone)/CloseButton", "click Canvas/PopUp/SponsorsDetail(Clone)/closeButton");
                Assert.Contains(Shirt + "/signedTransform/remainingLabel: \"" + config.ContractDuration + " days left\"", session.WaitFor("days left"));

                // With a sponsor signed the Club button asks to customize the club, until the customization tab has been viewed.
                session.Do("click " + Menu + "NavigationFooter/Button");
                Assert.Contains(Menu + "ManagementButton/dotMessage: \"Customize your club\"", session.WaitFor("Customize your club"));
                session.Do("click " + Menu + "NavigationFooter/Button", "click " + Tabs + "JerseysButton", "click " + Menu + "NavigationFooter/Button");
                Assert.DoesNotContain(Menu + "ManagementButton/dotMessage", session.WaitFor(Menu + "ManagementButton/button"));
                session.Do("click " + Menu + "NavigationFooter/Button", "click " + Tabs + "SponsorsButton");

                int tokens = economy.token;
                session.Do("click " + Shirt);
                session.WaitFor(Garage + "skipButton");
                session.Do("click " + Garage + "skipButton");
                session.WaitFor("TokensLabel: \"" + (tokens - cost) + "\"");
                session.WaitGone("ModalSuccess(Clone)");
                Assert.Equal(tokens - cost, economy.token);
                Assert.False(sponsors.IsCategorySigned("shirt"));

                // Too few tokens left to cancel again: the purchase prompt opens and the sponsor stays signed.
                session.Do("click " + Garage + "signButton");
                session.WaitFor("SponsorSigned(Clone)");
                session.Do("click Canvas/PopUp/SponsorSigned(Clone)/CloseButton");
                session.WaitGone("SponsorSigned(Clone)");
                session.Do("click " + Garage + "skipButton");
                Assert.Contains("ModalPurchasePrompt(Clone)", session.WaitFor("ModalPurchasePrompt(Clone)"));
                Assert.True(sponsors.IsCategorySigned("shirt"));
                Assert.Equal(tokens - cost, economy.token);
            }
        }
    }
}
