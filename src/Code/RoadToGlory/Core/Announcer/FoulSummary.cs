/*
 * Holds the data about one foul, the players involved and how the tackle went, which commentary is
 * built from.
 */
namespace Alsanor.RoadToGlory.Announcer
{
    public class FoulSummary : OffensiveSummary
    {
        public string AttackerName { get; set; }
        public string DefenderName { get; set; }
        public TackleOutcome TackleOutcome { get; set; }
        public int TacklingStyle { get; set; }
    }
}
