using System;
using System.Text.RegularExpressions;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class CardTrainingTests
    {
        private const string Detail = "Canvas/PopUp/TrainingPlayerDetail(Clone)/";

        private static string OpenTraining(GameSession session)
        {
            session.Do("click Canvas/Navigation/Navigation(Clone)/TrainingButton/button");
            return session.WaitFor("PlayerTrainCell(Clone)");
        }

        // The path of the player's cell in the training list.
        private static string Cell(string screen, string lastName)
        {
            return Regex.Match(screen, @"(\S*PlayerTrainCell\(Clone\)(#\d+)?)/playerName: """ + lastName + @"""").Groups[1].Value;
        }

        private static long Now(int seconds)
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + seconds;
        }

        [Fact]
        public void PlayerTrainedWithTwoCardsGainsWhatTheConfigGives()
        {
            using (var session = new GameSession())
            {
                JoinedGame.Start(session, state => JoinedGame.Player(state, "u7")["passing"] = 95);
                var screen = OpenTraining(session);
                session.Do("click " + Cell(screen, "Seidel"));
                screen = session.WaitFor(Detail + "cardsLabel");
                Assert.Contains(Detail + "cardsScrollList/content/passing/AmountLabel: \"x2\"", screen);

                // Train takes two cards. Two passing cards (config: passing 3, control 1 each): passing 95 + 6 reaches level 2, control 20 + 2.
                screen = session.Do("click " + Detail + "cardsScrollList/content/passing", "screen");
                Assert.Contains(Detail + "OkButton [button] (disabled)", screen);
                screen = session.Do("click " + Detail + "cardsScrollList/content/passing", "screen");
                Assert.DoesNotContain(Detail + "OkButton [button] (disabled)", screen);
                Assert.Contains(Detail + "cardsScrollList/content/passing/AmountLabel: \"x0\"", screen);
                Assert.Contains(Detail + "passingLabel: \"2 (+6 XP)\"", screen);
                Assert.Contains(Detail + "ballControlLabel: \"1 (+2 XP)\"", screen);
                Assert.Contains(Detail + "shootingLabel: \"1\"", screen);

                // The server's part (it computes no rule): the trained player, the cards spent, the player's timeout.
                var user = JObject.Parse(session.Server("/user"));
                var seidel = JoinedGame.Player((JObject)user["gamestate"], "u7");
                seidel["passing"] = 101;
                seidel["control"] = 22;
                seidel["training_timeout"] = Now(7200);
                user["gamestate"]["economy"]["training_cards"]["passing"] = 0;
                session.Server("/user/join", user.ToString());

                session.Do("click " + Detail + "OkButton");
                screen = session.WaitFor("Training cards applied!");
                var cell = Cell(screen, "Seidel");
                Assert.Contains(cell + "/passingStat: \"2\"", screen);
                Assert.Contains(cell + "/controlStat: \"1\"", screen);
                Assert.Contains(cell + "/blockedTransform/resetTime: \"01:59:", screen);
                var player = session.Get<IUserTeam>().PlayerByID("u7");
                Assert.Equal(2, player.passing.level);
                Assert.Equal(0, session.Get<ICardModel>().AmountOfType(CardType.passing));

                // His detail in the squad shows the new passing level.
                session.WaitGone("ModalSuccess(Clone)/message");
                session.Do("click Canvas/Navigation/Navigation(Clone)/SquadButton/button");
                session.WaitFor("SquadPlayer(Clone)#6");
                session.Do("click Canvas/Root/SquadTactics(Clone)/SquadPlayersContainer/SquadPlayer(Clone)#6");
                screen = session.WaitFor("SquadPlayerDetail(Clone)/PlayerStatsElement/passingLevel");
                Assert.Contains("SquadPlayerDetail(Clone)/PlayerNameLabel: \"Seidel\"", screen);
                Assert.Contains("SquadPlayerDetail(Clone)/PlayerStatsElement/passingLevel: \"2\"", screen);
            }
        }

        [Fact]
        public void TrainingIsRefusedWithoutCardsAndDuringTheTimeout()
        {
            using (var session = new GameSession())
            {
                JoinedGame.Start(session, state =>
                {
                    JoinedGame.Player(state, "u7")["training_timeout"] = Now(5400);
                    state["economy"]["tokens"] = 3;
                    state["economy"]["training_cards"] = new JObject();
                });
                var screen = OpenTraining(session);

                // Seidel waits 1:30 h: his cell shows the time left and does not open; skipping costs 2 tokens an hour, 4 > 3.
                var seidel = Cell(screen, "Seidel");
                Assert.Contains(seidel + "/blockedTransform/resetTime: \"01:29:", screen);
                Assert.Contains(seidel + "/blockedTransform/TwoStepButton/CostLabel: \"4\"", screen);
                screen = session.Do("click " + seidel, "screen");
                Assert.DoesNotContain("TrainingPlayerDetail(Clone)", screen);
                session.Do("click " + seidel + "/blockedTransform/TwoStepButton/Button", "click " + seidel + "/blockedTransform/TwoStepButton/Button");
                screen = session.WaitFor("ModalPurchasePrompt(Clone)/title");
                Assert.Contains("ModalPurchasePrompt(Clone)/title: \"Not enough tokens\"", screen);
                session.Do("click Canvas/PopUp/ModalPurchasePrompt(Clone)/cancelButton");

                // Without cards another player's training cannot start.
                session.Do("click " + Cell(screen, "Roth"));
                screen = session.WaitFor(Detail + "cardsLabel");
                Assert.Contains(Detail + "cardsLabel: \"You have no training cards left.\"", screen);
                Assert.Contains(Detail + "OkButton [button] (disabled)", screen);
            }
        }
    }
}
