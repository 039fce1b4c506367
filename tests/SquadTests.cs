using System;
using System.Linq;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RoadToGlory.Tests
{
    // A joined player on the dashboard, past the game's closing notice; the server's state prepared first.
    public static class JoinedGame
    {
        public static void Start(GameSession session, Action<JObject> prepareGameState = null)
        {
            session.StartJoined(() =>
            {
                if (prepareGameState != null)
                {
                    var user = JObject.Parse(session.Server("/user"));
                    prepareGameState((JObject)user["gamestate"]);
                    session.Server("/user/join", user.ToString());
                }
            });
            session.WaitFor("Dashboard(Clone)");
        }

        public static JObject Player(JObject gameState, string id)
        {
            return (JObject)gameState["team"]["players"][id];
        }
    }

    [Collection("game")]
    public class SquadTests
    {
        private const string Squad = "Canvas/Root/SquadTactics(Clone)/";
        private const string Bench = Squad + "BenchView/BenchScrollList/content/BenchPlayerCell(Clone)";
        private const string Detail = "Canvas/PopUp/SquadPlayerDetail(Clone)/";

        private static string OpenSquad(GameSession session)
        {
            session.Do("click Canvas/Navigation/Navigation(Clone)/SquadButton/button");
            return session.WaitFor(Squad + "BenchButton");
        }

        [Fact]
        public void BenchPlayerSwappedInAndAnotherTacticAreSaved()
        {
            using (var session = new GameSession())
            {
                JoinedGame.Start(session);
                var screen = OpenSquad(session);
                Assert.Contains(Squad + "SquadPlayersContainer/SquadPlayer(Clone)#6/CompactPlayerViewContainer/BaseTeamPlayer(Clone)/NameElement/PlayerNameLabel: \"Seidel\"", screen);

                // Arnold (bench) dragged onto Seidel (centre midfield): they change places in the view.
                screen = session.Do("click " + Squad + "BenchButton", "drag " + Bench + " " + Squad + "SquadPlayersContainer/SquadPlayer(Clone)#6", "screen");
                Assert.Contains("SquadPlayer(Clone)#6/CompactPlayerViewContainer/BaseTeamPlayer(Clone)/NameElement/PlayerNameLabel: \"Arnold\"", screen);
                Assert.Contains("BenchPlayerCell(Clone)/CompactPlayerViewContainer/BaseTeamPlayer(Clone)/NameElement/PlayerNameLabel: \"Seidel\"", screen);

                session.Do("click " + Squad + "SaveFormationView/applyChangesButton");
                Assert.Contains("ModalSuccess(Clone)/message: \"Formation saved\"", session.WaitFor("Formation saved"));
                var formation = session.Get<IUserTeam>().Formation;
                Assert.Equal(new GridPoint(4, 3), formation["u12"]);
                Assert.False(formation.ContainsKey("u7"));
                var team = JObject.Parse(session.Server("/user"))["gamestate"]["team"];
                Assert.Equal("4,3", (string)team["formation"]["u12"]);
                Assert.Null(team["formation"]["u7"]);

                // Another tactic: picked, saved, shown on the squad screen.
                session.WaitGone("ModalSuccess(Clone)/message");
                session.Do("click " + Squad + "TacticsButton");
                session.WaitFor("TacticsSelect(Clone)/OkButton");
                session.Do("click Canvas/PopUp/TacticsSelect(Clone)/PressingButton", "click Canvas/PopUp/TacticsSelect(Clone)/OkButton");
                screen = session.WaitFor("Tactic saved");
                Assert.Contains("ModalSuccess(Clone)/message: \"Tactic saved\"", screen);
                Assert.Contains(Squad + "SelectedTacticLabel: \"Pressing\"", screen);
                Assert.Equal(TacticsType.highpressing, session.Get<ITacticsModel>().SelectedTactic.Type);
                Assert.Equal("highpressing", (string)JObject.Parse(session.Server("/user"))["gamestate"]["team"]["tactic"]);
            }
        }

        [Fact]
        public void ReleasedPlayerLeavesTheSquadAfterConfirming()
        {
            using (var session = new GameSession())
            {
                JoinedGame.Start(session);
                OpenSquad(session);
                session.Do("click " + Bench + "#2");
                session.WaitFor(Detail + "ReleaseButton");

                // The close button keeps him; the confirm button sells him.
                session.Do("click " + Detail + "ReleaseButton");
                var screen = session.WaitFor("ReleasePlayerConfirm(Clone)/CoinGainBox/CoinGainText");
                Assert.Contains("ReleasePlayerConfirm(Clone)/CoinGainBox/CoinGainText: \"1,500\"", screen);
                session.Do("click Canvas/PopUp/ReleasePlayerConfirm(Clone)/CloseButton");
                Assert.Equal(13, session.Get<IUserTeam>().Players.Count);

                // The server's part (it computes no rule): its team without the sold player.
                var user = JObject.Parse(session.Server("/user"));
                ((JObject)user["gamestate"]["team"]["players"]).Remove("u13");
                session.Server("/user/join", user.ToString());

                session.Do("click " + Detail + "ReleaseButton");
                session.WaitFor("ReleasePlayerConfirm(Clone)/ReleaseButton");
                session.Do("click Canvas/PopUp/ReleasePlayerConfirm(Clone)/ReleaseButton");
                Assert.Contains("ModalSuccess(Clone)/message: \"Player released\"", session.WaitFor("Player released"));
                var players = session.Get<IUserTeam>().Players;
                Assert.Equal(12, players.Count);
                Assert.DoesNotContain(players, p => p.ID == "u13");
            }
        }

        [Fact]
        public void ReleaseIsRefusedAtTheSquadMinimum()
        {
            using (var session = new GameSession())
            {
                JoinedGame.Start(session, state =>
                {
                    ((JObject)state["team"]["players"]).Remove("u12");
                    ((JObject)state["team"]["players"]).Remove("u13");
                });
                OpenSquad(session);
                session.Do("click " + Squad + "SquadPlayersContainer/SquadPlayer(Clone)#6");
                session.WaitFor(Detail + "ReleaseButton");

                session.Do("click " + Detail + "ReleaseButton");
                var screen = session.WaitFor("ReleasePlayerConfirm(Clone)/Description");
                Assert.Contains("ReleasePlayerConfirm(Clone)/Description: \"You need at least 11 players in your squad.\"", screen);
                Assert.Contains("ReleasePlayerConfirm(Clone)/ReleaseButton [button] (disabled)", screen);
                Assert.Equal(11, session.Get<IUserTeam>().Players.Count);
            }
        }

        [Fact]
        public void InjuredPlayerIsHealedOrRefusedForWantOfMedpacks()
        {
            using (var session = new GameSession())
            {
                JoinedGame.Start(session, state =>
                {
                    JoinedGame.Player(state, "u12")["injured"] = 1;
                    JoinedGame.Player(state, "u13")["injured"] = 3;
                });
                OpenSquad(session);

                // Three days cost three medpacks; the team has two.
                session.Do("click " + Bench + "#2");
                var screen = session.WaitFor(Detail + "RestOrCureButton/CostLabel");
                Assert.Contains(Detail + "InjuredDaysLabel: \"Injured for 3 days\"", screen);
                Assert.Contains(Detail + "RestOrCureButton/CostLabel: \"3\"", screen);
                screen = session.Do("click " + Detail + "RestOrCureButton/Button", "click " + Detail + "RestOrCureButton/Button", "screen");
                Assert.Contains("ModalPurchasePrompt(Clone)/title: \"Not enough medpacks\"", screen);
                session.Do("click Canvas/PopUp/ModalPurchasePrompt(Clone)/cancelButton", "click " + Detail + "CloseButton");

                // One day costs one: the heal is sent; the server's part (it computes no rule) is prepared first.
                session.Server("/user/setup", "{\"gamestate\":{\"economy\":{\"healing_tokens\":1},\"team\":{\"players\":{\"u12\":{\"injured\":0}}}}}");
                session.Do("click " + Bench);
                screen = session.WaitFor(Detail + "RestOrCureButton/CostLabel");
                Assert.Contains(Detail + "RestOrCureButton/CostLabel: \"1\"", screen);
                session.Do("click " + Detail + "RestOrCureButton/Button", "click " + Detail + "RestOrCureButton/Button");
                Assert.Contains("ModalSuccess(Clone)/message: \"Your player is fit again!\"", session.WaitFor("fit again"));
                Assert.False(session.Get<IUserTeam>().PlayerByID("u12").IsInjured);
                Assert.Equal(1, session.Get<IEconomyModel>().healingTokens);
            }
        }
    }
}
