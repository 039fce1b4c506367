/*
 * Abstract bag of settable properties describing one attack. CommentaryFactory reads the names for
 * placeholder replacement, the scores for goal scenarios, and the outcome to pick modules. It
 * reads the emblem id and home flag for every line it creates.
 */
namespace Alsanor.RoadToGlory.Announcer{
public abstract class OffensiveSummary : IPositionSummary
{
  public bool IsHomeAttacking { get; set; }
  public int CurrentAttackAttempts { get; set; }
  public int CurrentAttackScore { get; set; }
  public int CurrentDefendScore { get; set; }
  public string ShooterName { get; set; }
  public string FirstDefenderName { get; set; }
  public string KeeperName { get; set; }
  public string AttackingTeamName { get; set; }
  public string DefendingTeamName { get; set; }
  public int PercentOfGame { get; set; }
  public AttackOutcome AttackOutcome { get; set; }
  public int AttackingEmblemId { get; set; }
  public int DefendingEmblemId { get; set; }

} // end OffensiveSummary

}
