using System.Linq;
using Alsanor.RoadToGlory.View;
using UnityEngine.Headless;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class CompetitionTests
    {
        private const string Table = "Canvas/Root/Competitions(Clone)/LeagueView/TableContainer/LeagueTableCell(Clone)";
        private const string Cup = "Canvas/Root/Competitions(Clone)/CupView/";

        [Fact]
        public void LeagueTableInTheServersOrderWithTheOwnTeamAndTheCupRounds()
        {
            using (var session = new GameSession())
            {
                session.StartJoined();
                session.Do("click Canvas/Navigation/Navigation(Clone)/CompetitionsButton/button");
                var screen = session.WaitFor(Table + "#4/TeamNameLabel");

                var teams = new[] { "FC Nordhafen", "Glory Town", "SV Eichenau", "Blau-Weiss Talheim" };
                for (int i = 0; i < teams.Length; i++)
                {
                    string cell = Table + (i == 0 ? "" : "#" + (i + 1));
                    Assert.Contains(cell + "/PositionLabel: \"" + (i + 1) + "\"", screen);
                    Assert.Contains(cell + "/TeamNameLabel: \"" + teams[i] + "\"", screen);
                    Assert.Equal(i == 1, HeadlessPlayer.Find(cell).GetComponent<LeagueTableCell>().OwnTeamMarker.activeSelf);
                }
                Assert.Contains("LeagueView/PositionLabel: \"2nd\"", screen);

                // The rounds in order, the user's cup match under the first.
                var cup = screen.Split('\n').Where(line => line.StartsWith(Cup + "TableContainer/") && (line.Contains("TitleLabel") || line.Contains("awayTeamName"))).ToList();
                Assert.Contains(Cup + "CupStateLabel: \"Round of 32\"", screen);
                Assert.Equal(6, cup.Count);
                Assert.EndsWith("\"Day 1: Round of 32\"", cup[0].Trim());
                Assert.EndsWith("awayTeamName: \"Blau-Weiss Talheim\"", cup[1].Trim());
                Assert.EndsWith("\"Day 5: Final\"", cup[5].Trim());
            }
        }
    }
}
