/*
 * Adds the assister, a turn count, three grid origins and the attacking tactic; the factory uses
 * the origins and tactic to choose build-up lines.
 */
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Announcer{
public class OpenPlaySummary : OffensiveSummary
{
  public string AssisterName { get; set; }
  public int TurnsInAttack { get; set; }
  public GridPoint PreviousOrigin { get; set; }
  public GridPoint CurrentOrigin { get; set; }
  public GridPoint PastOrigin { get; set; }
  public TacticsType AttackersTactic { get; set; }

} // end OpenPlaySummary

}
