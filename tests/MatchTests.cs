using System.IO;
using System.Linq;
using System.Text;
using Alsanor.RoadToGlory.Models;
using LitJson;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class MatchTests
    {
        private const string List = "Canvas/Root/MatchList(Clone)/matchList/content/";

        // A joined player on the match list (the shutdown notice and the first-visit tips closed); the last tip's screen.
        internal static string OpenMatchList(GameSession session)
        {
            session.StartJoined();
            session.Do("click Canvas/Navigation/Navigation(Clone)/MatchlistButton/button");
            var tip = session.WaitFor("MultiStepTutorial(Clone)/ContinueButton");
            for (int i = 0; i < 3; i++)
            {
                tip = session.Screen();
                session.Do("click Canvas/PopUp/MultiStepTutorial(Clone)/ContinueButton");
            }
            return tip;
        }

        [Fact]
        public void LiveMatchPlaysToItsScoreAndTheEconomyReceivesTheRewards()
        {
            using (var session = new GameSession())
            {
                // m2 kicked off 200 seconds ago: the server has its result.
                var schedules = Path.Combine(session.ServerData, "schedules.json");
                File.WriteAllText(schedules, File.ReadAllText(schedules)
                    .Replace("\"match_time\":\"$date:now+3600\"", "\"match_time\":\"$date:now-200\"")
                    .Replace("\"home_goals\":0,\"away_goals\":0,\"competition_type\":\"league\",\"played\":false", "\"home_goals\":3,\"away_goals\":1,\"competition_type\":\"league\",\"played\":true"));
                // The last tip counts down to the cup match, 25 hours away.
                Assert.Contains("\"Your next match starts in 24:59:", OpenMatchList(session));
                Assert.Contains("MatchListCell(Clone)#2/MatchStateIndicator/ActionContainer/ActionLabel: \"Watch live\"", session.WaitFor("\"Watch live\""));

                session.Do("click " + List + "MatchListCell(Clone)#2/middleButton");
                var live = new StringBuilder(session.WaitFor("LiveMatch(Clone)/ScoreView"));
                for (int i = 0; i < 120 && !live.ToString().Contains("MatchResultView(Clone)"); i++)
                {
                    session.Host.Wait(1f);
                    live.Append(session.Screen());
                }
                Assert.Contains("LiveMatch(Clone)/ScoreView/HomeScore: \"3\"", live.ToString());
                Assert.Contains("KeyMoment: \"69' GOAL! SV Eichenau\"", live.ToString());
                Assert.Contains("KeyMoment#2: \"84' GOAL! Glory Town\"", live.ToString());
                // The foul's commentary (one of its two texts), naming the fouler and the fouled.
                Assert.True(live.ToString().Contains("\"Roth brings down Lorenz.\"") || live.ToString().Contains("\"Foul by Roth on Lorenz.\""));

                var result = session.WaitFor("MatchResultView(Clone)/RewardListView/CoinsLabel");
                Assert.Contains("MatchResultView(Clone)/ScoreView/HomeScore: \"3\"", result);
                Assert.Contains("MatchResultView(Clone)/ScoreView/AwayScore: \"1\"", result);
                Assert.Contains("RewardListView/CoinsLabel: \"2K\"", result);
                Assert.Contains("RewardListView/TokensLabel: \"3\"", result);

                var postMatch = session.WaitFor("PostMatch(Clone)/MatchListTableCell/MatchStateIndicator/ScoreLabel");
                Assert.Contains("PostMatch(Clone)/MatchListTableCell/MatchStateIndicator/ScoreLabel: \"3:1\"", postMatch);
                Assert.Contains("Header(Clone)/CoinsLabel: \"22K\"", postMatch);
                // The match's rewards (match_m2.json: 2,000 coins, 3 tokens, a passing and a tackling card) added to the economy.
                var economy = session.Get<IEconomyModel>();
                Assert.Equal(20000 + 2000, economy.coins);
                Assert.Equal(50 + 3, economy.token);
                Assert.Equal(2 + 1, session.Get<ICardModel>().AmountOfType(CardType.passing));
                Assert.Equal(22000, AuctionTests.StoredEconomy(session, "coins"));
            }
        }

        [Fact]
        public void SavedMatchSetupIsWhatIsSent()
        {
            using (var session = new GameSession())
            {
                OpenMatchList(session);
                session.Do("click " + List + "MatchListCell(Clone)#2/middleButton");
                session.WaitFor("MatchSetup(Clone)/markedLabel: \"0/2 marked\"");
                session.Do("click Canvas/PopUp/MatchSetup(Clone)/markField/SelectableOpponent(Clone)#2/Button");
                session.WaitFor("MatchSetup(Clone)/markedLabel: \"1/2 marked\"");
                session.Do(
                    "click Canvas/PopUp/MatchSetup(Clone)/markField/SelectableOpponent(Clone)#4/Button",
                    "click Canvas/PopUp/MatchSetup(Clone)/continueButton",
                    "click Canvas/PopUp/MatchSetup(Clone)/tempoHigh",
                    "click Canvas/PopUp/MatchSetup(Clone)/continueButton",
                    "click Canvas/PopUp/MatchSetup(Clone)/tackleEasy",
                    "click Canvas/PopUp/MatchSetup(Clone)/completeButton");

                // What the server got, once its answer has come in.
                JsonData sent = null;
                session.WaitUntil(() => (sent = JsonMapper.ToObject(session.Server("/schedules"))["schedule"].AsArray.First(x => (string)x["match_id"] == "m2")["match_setup"])["marked_player_ids"].AsArray.Count == 2);
                var saved = session.Get<IMatchScheduleFacade>().MatchProvider.GetScheduleByID("m2");
                Assert.Equal(MatchTempoIntensity.High, saved.TempoIntensity);
                Assert.Equal(MatchTacklingStyle.Soft, saved.TacklingStyle);
                Assert.Equal(2, saved.markedPlayers.Count);
                Assert.Equal((int)saved.TempoIntensity, (int)sent["tempo"]);
                Assert.Equal((int)saved.TacklingStyle, (int)sent["tackling"]);
                Assert.Equal(saved.markedPlayers, sent["marked_player_ids"].AsArray.Select(x => (string)x).ToList());
            }
        }
    }
}
