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
                File.WriteAllText(Path.Combine(session.ServerData, "events.json"), "[{\"id\":\"ev1\",\"type\":\"league_progression\",\"payload\":{\"season_number\":1,"
                    + "\"position\":1,\"previous_level\":1,\"current_level\":2,\"rewards\":{\"coins\":5000,\"tokens\":10}}}]");
                session.StartJoined();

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
