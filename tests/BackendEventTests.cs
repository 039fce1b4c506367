using System.IO;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class BackendEventTests
    {
        [Fact]
        public void LeaguePromotionEventOpensTheSeasonProgressionAndIsConsumed()
        {
            using (var session = new GameSession())
            {
                // The promotion comes while the player is on the dashboard: it is fetched on the return from the background.
                var events = Path.Combine(session.ServerData, "events.json");
                var promotion = File.ReadAllText(events);
                File.WriteAllText(events, "[]");
                session.JoinedPlayer();
                session.Start();
                session.WaitFor("GameStopped(Clone)/ContinueButton");
                session.Do("click Canvas/PopUp/GameStopped(Clone)/ContinueButton");
                File.WriteAllText(events, promotion);

                session.Do("pause", "resume");
                var screen = session.WaitFor("SeasonProgression(Clone)/LeagueLevelLabel");
                Assert.Contains("SeasonProgression(Clone)/TitleLabel: \"Promoted!\"", screen);
                Assert.Contains("SeasonProgression(Clone)/LeagueLevelLabel: \"League level 1 → 2\"", screen);
                Assert.Contains("SeasonProgression(Clone)/PositionLabel: \"Final position: 1\"", screen);

                var left = session.Server("/events");
                for (int i = 0; i < 40 && left != "[]"; i++)
                {
                    session.Do("wait 0.5");
                    left = session.Server("/events");
                }
                Assert.Equal("[]", left);
            }
        }
    }
}
