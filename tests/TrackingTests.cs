using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsanor.Tracking;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class TrackingTests
    {
        private const string Intro = "Canvas/PopUp/ModalSubmitTeamName(Clone)/InformationTransform";
        private const string NameModal = "Canvas/PopUp/ModalSubmitTeamName(Clone)/SubmitTeamNameTransform";

        [Fact]
        public void OnboardingStepsReachTheAnalyticsAsFunnelEvents()
        {
            using (var session = new GameSession())
            {
                Tracking.Events.Clear();
                session.Start();
                session.WaitFor(Intro + "/ContinueButton");
                session.Do("click " + Intro + "/ContinueButton", "wait 1", "click " + Intro + "/ContinueButton", "wait 1",
                    "type " + NameModal + "/TeamNameInputField x", "click " + NameModal + "/SubmitButton",
                    "type " + NameModal + "/TeamNameInputField Glory Town", "click " + NameModal + "/SubmitButton");
                session.WaitFor("ModalFtueCollect(Clone)/CollectButton");
                session.Do("click Canvas/PopUp/ModalFtueCollect(Clone)/CollectButton");
                session.WaitFor("ModalFtuePreview(Clone)/closeButton");
                session.Do("click Canvas/PopUp/ModalFtuePreview(Clone)/closeButton", "click Canvas/Navigation/Navigation(Clone)/MatchlistButton/button");

                var funnel = Tracking.Events.Where(e => e.Name == "funnel").ToList();
                Assert.Equal(new[]
                {
                    "004_intro_video_started", "007_intro_video_end", "010_coach_welcome_next", "020_coach_what_name_next",
                    "030_team_name_save", "041_team_name_error", "030_team_name_save", "040_team_name_saved",
                    "050_coach_start_match_next", "051_01enter_matches",
                }, funnel.Select(e => (string)e.Parameters["step_name"]));
                var saved = funnel.Single(e => (string)e.Parameters["step_name"] == "040_team_name_saved").Parameters;
                Assert.Equal(40, saved["step_number"]);
                Assert.Equal("Glory Town", saved["st1"]);
                Assert.Equal("x", funnel[5].Parameters["st1"]);
                Assert.Equal(21000, funnel.Last().Parameters["coins"]);
            }
        }

        [Fact]
        public void ABoughtPlayerAndUsedTrainingCardsSendTheirEvents()
        {
            using (var session = new GameSession())
            {
                // The scouts offer one player for 40 tokens.
                var file = Path.Combine(session.ServerData, "user_new.json");
                var user = JObject.Parse(File.ReadAllText(file));
                user["gamestate"]["premium_scouts"] = JObject.Parse("{\"expiry_timestamp\":\"$now+86400\",\"players\":{\"s1\":{\"id\":\"s1\","
                    + "\"first_name\":\"Diego\",\"last_name\":\"Ramos\",\"country\":\"ES\",\"number\":10,\"position\":\"AMC\",\"level\":4.2,\"age\":25,"
                    + "\"condition\":100,\"injured\":0,\"injury_timestamp\":0,\"training_timeout\":0,\"passing\":30,\"intercepting\":25,\"control\":30,"
                    + "\"tackling\":25,\"scoring\":30,\"blocking\":20,\"ability\":\"\",\"special_xp\":0,\"required_xp\":100,\"cards\":[],\"player_cost\":40}}}");
                File.WriteAllText(file, user.ToString());
                session.StartJoined();
                Tracking.Events.Clear();

                session.Do("click Canvas/Navigation/Navigation(Clone)/PlayerTransferButton/button");
                session.WaitFor("PlayerPremiumCell(Clone)/PlayerName");
                for (var speech = 0; speech < 5 && session.Screen().Contains("FeatureTutorialSpeech(Clone)/NextButton"); speech++)
                {
                    session.Do("click Canvas/PopUp/FeatureTutorialSpeech(Clone)/NextButton");
                }
                session.Do("click Canvas/Root/TransferMarket(Clone)/horizontalScroll/ButtonBar/ScoutButton",
                    "click Canvas/Root/TransferMarket(Clone)/horizontalScroll/ScrollSnap/content/premiumList/content/PlayerPremiumCell(Clone)");
                session.Do("click Canvas/PopUp/PremiumDetail(Clone)/hireButton");
                session.WaitFor("PlayerPurchaseConfirm(Clone)");
                session.Do("click Canvas/PopUp/PlayerPurchaseConfirm(Clone)/CloseButton", "click Canvas/Navigation/Navigation(Clone)/TrainingButton/button",
                    "click Canvas/Root/CardTraining(Clone)/PlayerTableView/content/PlayerTrainCell(Clone)");
                const string Detail = "Canvas/PopUp/TrainingPlayerDetail(Clone)";
                session.Do("click " + Detail + "/cardsScrollList/content/passing", "click " + Detail + "/cardsScrollList/content/tackling", "click " + Detail + "/OkButton");

                for (var frames = 0; frames < 100 && !Tracking.Events.Any(e => e.Name == "event" && $"{e.Parameters["st1"]}" == "use_card"); frames++)
                {
                    session.Host.Wait(0.2f);
                }

                var hire = Tracking.Events.Single(e => e.Name == "transfer_market").Parameters;
                Assert.Equal("premium", hire["b_type"]);
                Assert.Equal("hired", hire["b_rslt"]);
                Assert.Equal("s1", hire["p_id"]);
                Assert.Equal("40", $"{hire["price_paid"]}");
                var steps = Tracking.Events.Where(e => e.Name == "funnel").Select(e => $"{e.Parameters["step_name"]} {e.Parameters.GetValueOrDefault("st1")}");
                Assert.Contains("870_transfer_market_scouting_signed AMC_4.2_25", steps);
                Assert.Contains("835_player_training_cards_applied passing-tackling", steps);
                var cards = Tracking.Events.Where(e => e.Name == "event" && $"{e.Parameters["st1"]}" == "use_card").Select(e => e.Parameters).ToList();
                Assert.Equal(new[] { "passing", "tackling" }, cards.Select(c => $"{c["st2"]}"));
                Assert.All(cards, c => Assert.Equal("1", $"{c["st3"]}"));
                Assert.Single(cards.Select(c => c["st4"]).Distinct());
            }
        }
    }
}
