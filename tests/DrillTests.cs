using System;
using System.Linq;
using Alsanor.RoadToGlory.Teams;
using Alsanor.Tracking;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class DrillTests
    {
        private const string Drills = "Canvas/Root/TeamDrills(Clone)/";
        private const string Resting = Drills + "SkipTimeoutContainer/";

        private static string OpenDrills(GameSession session)
        {
            session.Do("click Canvas/Navigation/Navigation(Clone)/DrillButton/button");
            return session.WaitFor(Drills + "HeaderLabel");
        }

        [Fact]
        public void GeneralDrillTrainsTheTeamAndRestsItForTheConfiguredTime()
        {
            using (var session = new GameSession())
            {
                JoinedGame.Start(session, state => JoinedGame.Player(state, "u7")["passing"] = 99);
                var screen = OpenDrills(session);
                Assert.DoesNotContain("Your team is resting", screen);

                session.Do("click " + Drills + "DrillOptionButtonsVerticalList/DrillOptionButtonCell(Clone)");
                screen = session.WaitFor("TeamDrillsDetail(Clone)/DrillButton");
                Assert.Contains("TeamDrillsDetail(Clone)/TopDrillNameLabel: \"General\"", screen);
                Assert.Contains("PlayerDrillCell(Clone)#6/PlayerNameLabel: \"Seidel\"", screen);
                Assert.DoesNotContain("CureButton", screen);

                // The server's part (it computes no rule): every player one xp up in each stat (config: 1 each), the team resting 4 hours.
                var user = JObject.Parse(session.Server("/user"));
                foreach (var player in ((JObject)user["gamestate"]["team"]["players"]).Properties())
                {
                    foreach (var stat in new[] { "passing", "intercepting", "control", "tackling", "scoring", "blocking" })
                    {
                        player.Value[stat] = (int)player.Value[stat] + 1;
                    }
                }
                user["gamestate"]["team"]["drill_timeout"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 14400;
                session.Server("/user/join", user.ToString());

                // The drill: the team rests for the config's 4 hours, skipping costs 3 tokens an hour; Seidel's passing goes up.
                session.Do("click Canvas/PopUp/TeamDrillsDetail(Clone)/DrillButton");
                screen = session.WaitFor(Resting + "TeamRestingLabel");
                Assert.Contains(Resting + "TeamRestingLabel: \"Your team is resting\"", screen);
                Assert.Contains(Resting + "RemainingTimeLabel: \"03:59:", screen);
                Assert.Contains(Resting + "SkipTimeButton/CostLabel: \"12\"", screen);
                screen = session.WaitFor("messageLabel: \"Seidel: Passing up!\"");
                Assert.Contains("TeamDrillsExecution(Clone)/ExecutionMessagesContainer/TeamDrillsExecutionMessageCell(Clone)/messageLabel: \"Seidel: Passing up!\"", screen);
                session.WaitGone("TeamDrillsExecution(Clone)/DrillTypeLabel");
                var team = session.Get<IUserTeam>();
                session.WaitUntil(() => team.PlayerByID("u7").passing.xp != 99);

                var seidel = team.PlayerByID("u7");
                Assert.Equal(2, seidel.passing.level);
                Assert.Equal(100, seidel.passing.xp);
                Assert.False(session.Get<ITrainingManager>().IsDrillAvailable());
                Assert.Contains(Resting + "RemainingTimeLabel: \"03:59:", session.Screen());
            }
        }

        [Fact]
        public void AnInjuredPlayerInTheDrillDetailOpenedAgainIsHealedOnce()
        {
            using (var session = new GameSession())
            {
                JoinedGame.Start(session, state => JoinedGame.Player(state, "u12")["injured"] = 1);
                OpenDrills(session);

                // The detail opened, cancelled and opened twice more: Arnold's cell comes from the pool again, and one heal is sent for him.
                const string Detail = "Canvas/PopUp/TeamDrillsDetail(Clone)/";
                for (var opened = 0; opened < 3; opened++)
                {
                    session.WaitGone(Detail + "CancelButton");
                    session.Do("click " + Drills + "DrillOptionButtonsVerticalList/DrillOptionButtonCell(Clone)");
                    session.WaitFor(Detail + "CancelButton");
                    if (opened < 2)
                    {
                        session.Do("click " + Detail + "CancelButton");
                    }
                }
                var cure = Detail + "PlayerScrollList/content/PlayerDrillCell(Clone)#12/InjuryPanel/CureButton/Button";
                Assert.Contains(Detail + "PlayerScrollList/content/PlayerDrillCell(Clone)#12/PlayerNameLabel: \"Arnold\"", session.Screen());
                Tracking.Events.Clear();
                session.Do("click " + cure, "click " + cure);
                session.WaitFor("fit again");
                session.Host.Wait(2f);
                Assert.Single(Tracking.Events, e => e.Name == "event" && e.Parameters.Values.Contains("heal_player"));
            }
        }

        [Fact]
        public void RestingTeamCannotSkipWithTooFewTokens()
        {
            using (var session = new GameSession())
            {
                JoinedGame.Start(session, state =>
                {
                    state["team"]["drill_timeout"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 5400;
                    state["economy"]["tokens"] = 5;
                });

                // Another drill waits 1:30 h; skipping costs 2 hours at 3 tokens, 6 > 5.
                var screen = OpenDrills(session);
                Assert.Contains(Resting + "TeamRestingLabel: \"Your team is resting\"", screen);
                Assert.Contains(Resting + "RemainingTimeLabel: \"01:29:", screen);
                Assert.Contains(Resting + "SkipTimeButton/CostLabel: \"6\"", screen);
                session.Do("click " + Resting + "SkipTimeButton/Button", "click " + Resting + "SkipTimeButton/Button");
                screen = session.WaitFor("ModalPurchasePrompt(Clone)/title");
                Assert.Contains("ModalPurchasePrompt(Clone)/title: \"Not enough tokens\"", screen);
                Assert.False(session.Get<ITrainingManager>().IsDrillAvailable());
                Assert.Equal(5, session.Get<Alsanor.RoadToGlory.Models.IEconomyModel>().token);
            }
        }
    }
}
