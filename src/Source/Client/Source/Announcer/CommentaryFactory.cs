/*
 * Turns simulated match summaries into lists of SimCommentary lines for open play, free kicks,
 * corners and fouls. Each public Get method reads the summary's outcome, tactic and grid positions
 * to choose which localization module keys apply. For each key, AddRandomCommentaryFromModule_*
 * fetches the localized text, fills name placeholders and splits it on '|'. CreateCommentaries
 * then wraps every segment with the attacking emblem and home flag. Lines build up in one list
 * passed by reference, so their order follows the order of module calls, and a goal also appends a
 * score-situation line from AddGoalScenario.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Announcer{
/// <summary>
/// Its only instance state is the two injected services; every Get call builds and returns a new
/// list, which is empty when the event gets no commentary.
/// </summary>
public class CommentaryFactory : ICommentaryFactory
{
  /// <summary>
  /// Localization keys, one per commentary module; the Get methods pass them to the localization
  /// service as moduleID.
  /// </summary>
  public class CommentaryModule
  {
    /* Fields */
    public static string OpenPlayWingCross = "OpenPlay.1.Wing.Cross";
    public static string OpenPlayHighPressingOverload = "OpenPlay.1.HighPressing.Overload";
    public static string OpenPlayPossessionTriangle = "OpenPlay.1.Possession.Triangle";
    public static string OpenPlayCrowdRouteOne = "OpenPlay.1.Crowd.RouteOne";
    public static string OpenPlayCounterCounter = "OpenPlay.1.Counter.Counter";
    public static string OpenPlayGeneralFromWing = "OpenPlay.1.General.FromWing";
    public static string OpenPlayGeneralBigBox = "OpenPlay.1.General.BigBox";
    public static string OpenPlayGeneralSmallBox = "OpenPlay.1.General.SmallBox";
    public static string OpenPlayGeneralOutsideBox = "OpenPlay.1.General.OutsideBox";
    public static string OpenPlayOffTarget = "OpenPlay.2.OffTarget";
    public static string OpenPlaySavedByKeeper = "OpenPlay.2.SavedByKeeper";
    public static string OpenPlayGoal = "OpenPlay.2.Goal";
    public static string OpenPlayCorner = "OpenPlay.2.Corner";
    public static string FreeKickSetup = "FreeKick.1.Setup";
    public static string FreeKickGetsOverWall = "FreeKick.2.GetsOverWall";
    public static string FreeKickBlockedByWall = "FreeKick.2.BlockedByWall";
    public static string FreeKickGoal = "FreeKick.3.Goal";
    public static string FreeKickSavedByKeeper = "FreeKick.3.SavedByKeeper";
    public static string FreeKickOffTarget = "FreeKick.3.OffTarget";
    public static string FreeKickCorner = "FreeKick.3.Corner";
    public static string CornerSetup = "Corner.1.Setup";
    public static string CornerShooterGetsIt = "Corner.2.ShooterGetsIt";
    public static string CornerDefenderClears = "Corner.2.DefenderClears";
    public static string CornerGoal = "Corner.3.Goal";
    public static string CornerSavedByKeeper = "Corner.3.SavedByKeeper";
    public static string CornerOffTarget = "Corner.3.OffTarget";
    public static string CornerCorner = "Corner.3.Corner";
    public static string FoulSetup = "Foul.1.Setup";
    public static string FoulHardTackling = "Foul.2.HardTacklingStyle";
    public static string FoulNoCard = "Foul.3.NoCard";
    public static string FoulYellowCard = "Foul.3.YellowCard";
    public static string FoulRedCard = "Foul.3.RedCard";
    public static string FoulSecondYellow = "Foul.3.SecondYellow";
    public static string GoalFirst = "Goal.2.First";
    public static string GoalTying = "Goal.2.Tying";
    public static string GoalSmallGD = "Goal.2.SmallGD";
    public static string GoalStillBigGD = "Goal.2.StillBigGD";
    public static string GoalGoAhead = "Goal.2.GoAhead";
    public static string GoalBigLead = "Goal.2.BigLead";
  }

  /* Fields */
  private const string ATTACKING_TEAM = "{attackingteam}";
  private const string DEFENDING_TEAM = "{defendingteam}";
  private const string SHOOTER = "{shooter}";
  private const string ATTACKER = "{attacker}";
  private const string DEFENDER = "{defender}";
  private const string ASSISTER = "{assister}";
  /// <summary>
  /// Holds the same token as DEFENDER, so the FIRST_DEFENDER replacements fill every {defender}
  /// placeholder in the text.
  /// </summary>
  private const string FIRST_DEFENDER = "{defender}";
  private const string KEEPER = "{keeper}";
  /// <summary>
  /// Never replaced in the text; a '|'-separated segment equal to exactly this token becomes a
  /// SimCommentary with IsGoal set.
  /// </summary>
  private const string GOAL = "{goal}";
  /// <summary>
  /// Both services come from the injection binder and are dereferenced without checks, so the
  /// factory must be injected before any Get method runs.
  /// </summary>
  [Inject]
  public ILocalizationService LocalizationService { get; set; }
  [Inject]
  public IEmblemDataModel EmblemDataModel { get; set; }

  ///<summary>Generates the commentary for Open Play: It can generate multiple commentaries for each attack</summary>
  public List<SimCommentary> GetCommentaryForOpenPlay(OpenPlaySummary summary)
  {
    List<SimCommentary> list = new List<SimCommentary>();
    // Non-goal attacks are commented only when CurrentAttackAttempts % 5 == 4: attempts 4, 9 and
    // 14 get lines, while attempt 5 returns an empty list. Goals always pass this check.
    if(summary.AttackOutcome != AttackOutcome.Goal && (summary.CurrentAttackAttempts % 5) != 4)
      return list;

    // The build-up line depends on the attacking tactic. Except in the final general case, it is
    // added only when its position test passes; otherwise the method goes straight on to the
    // outcome line.
    if(summary.AttackersTactic == TacticsType.possession)
    {
      if(IsInBigBox(summary.CurrentOrigin))
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlayPossessionTriangle, ref list);
    }
    else if(summary.AttackersTactic == TacticsType.highpressing)
    {
      if(IsInBigBox(summary.CurrentOrigin))
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlayHighPressingOverload, ref list);
    }
    else if(summary.AttackersTactic == TacticsType.wing)
    {
      // A wing column in either of the last two origins triggers the cross line.
      if(IsOnWing(summary.PreviousOrigin) || IsOnWing(summary.CurrentOrigin))
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlayWingCross, ref list);
    }
    else if(summary.AttackersTactic == TacticsType.counter)
    {
      // Counter and crowd tactics share the IsCounter test but draw from different modules.
      if(IsCounter(summary))
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlayCounterCounter, ref list);
    }
    else if(summary.AttackersTactic == TacticsType.crowd)
    {
      if(IsCounter(summary))
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlayCrowdRouteOne, ref list);
    }
    else
    {
      // The small box is checked before the big box because every small-box point also passes
      // IsInBigBox; point (3,8) would otherwise get the big-box line. Anything neither on a wing
      // nor in a box falls to the outside-box module, so this branch always adds a line.
      if(IsOnWing(summary.PreviousOrigin) || IsOnWing(summary.CurrentOrigin))
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlayGeneralFromWing, ref list);
      else if(IsInSmallBox(summary.CurrentOrigin))
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlayGeneralSmallBox, ref list);
      else if(IsInBigBox(summary.CurrentOrigin))
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlayGeneralBigBox, ref list);
      else
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlayGeneralOutsideBox, ref list);
    }

    // The outcome line follows the build-up line; outcomes not listed here, such as
    // BlockedByDefender, add nothing further.
    if(summary.AttackOutcome == AttackOutcome.Goal)
    {
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlayGoal, ref list);
      // The scenario line comes after the goal line, so a goal yields build-up, goal, then score
      // situation.
      this.AddGoalScenario(ref list, summary);
    }
    else if(summary.AttackOutcome == AttackOutcome.Corner)
    {
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlayCorner, ref list);
    }
    else if(summary.AttackOutcome == AttackOutcome.OffTarget)
    {
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlayOffTarget, ref list);
    }
    else if(summary.AttackOutcome == AttackOutcome.SaveByKeeper)
    {
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.OpenPlaySavedByKeeper, ref list);
    }
    return list;
  }
  ///<summary>Generates the commentary for Free Kick: It can generate multiple commentaries for each attack</summary>
  public List<SimCommentary> GetCommentaryForFreeKick(FreeKickSummary summary)
  {
    List<SimCommentary> list = new List<SimCommentary>();
    // Only goal free kicks produce commentary; any other outcome returns an empty list.
    if(summary.AttackOutcome != AttackOutcome.Goal)
      return list;

    // The setup line opens every free-kick commentary that gets past the early return.
    this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.FreeKickSetup, ref list);
    if(summary.AttackOutcome == AttackOutcome.CornerIntercepted || summary.AttackOutcome == AttackOutcome.BlockedByDefender)
    {
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.FreeKickBlockedByWall, ref list);
    }
    else
    {
      // A goal reads as setup, over-the-wall, goal and then the score-situation line, in that
      // order.
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.FreeKickGetsOverWall, ref list);
      if(summary.AttackOutcome == AttackOutcome.Goal)
      {
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.FreeKickGoal, ref list);
        this.AddGoalScenario(ref list, summary);
      }
      else if(summary.AttackOutcome == AttackOutcome.Corner)
      {
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.FreeKickCorner, ref list);
      }
      else if(summary.AttackOutcome == AttackOutcome.OffTarget)
      {
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.FreeKickOffTarget, ref list);
      }
      else if(summary.AttackOutcome == AttackOutcome.SaveByKeeper)
      {
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.FreeKickSavedByKeeper, ref list);
      }
    }
    return list;
  }
  ///<summary>Generates the commentary for Corners: It can generate multiple commentaries for each attack</summary>
  public List<SimCommentary> GetCommentaryForCorner(CornerSummary summary)
  {
    List<SimCommentary> list = new List<SimCommentary>();
    // Corners likewise produce commentary only for goals; other outcomes return an empty list.
    if(summary.AttackOutcome != AttackOutcome.Goal)
      return list;

    this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.CornerSetup, ref list);
    if(summary.AttackOutcome == AttackOutcome.CornerIntercepted || summary.AttackOutcome == AttackOutcome.BlockedByDefender)
    {
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.CornerDefenderClears, ref list);
    }
    else
    {
      // A goal corner reads as setup, shooter-gets-it, goal and score-situation lines, in that
      // order.
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.CornerShooterGetsIt, ref list);
      if(summary.AttackOutcome == AttackOutcome.Goal)
      {
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.CornerGoal, ref list);
        this.AddGoalScenario(ref list, summary);
      }
      else if(summary.AttackOutcome == AttackOutcome.Corner)
      {
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.CornerCorner, ref list);
      }
      else if(summary.AttackOutcome == AttackOutcome.OffTarget)
      {
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.CornerOffTarget, ref list);
      }
      else if(summary.AttackOutcome == AttackOutcome.SaveByKeeper)
      {
        this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.CornerSavedByKeeper, ref list);
      }
    }
    return list;
  }
  ///<summary>Generates the commentary for each foul committed</summary>
  public List<SimCommentary> GetCommentaryForFoul(FoulSummary summary)
  {
    List<SimCommentary> list = new List<SimCommentary>();
    // A tackle with no outcome returns an empty list before the setup line is fetched.
    if(summary.TackleOutcome == TackleOutcome.None)
      return list;

    this.AddRandomCommentaryFromModule_Foul(summary, CommentaryFactory.CommentaryModule.FoulSetup, ref list);
    // Each card outcome adds one card line after the setup line.
    if(summary.TackleOutcome == TackleOutcome.YellowCard)
    {
      this.AddRandomCommentaryFromModule_Foul(summary, CommentaryFactory.CommentaryModule.FoulYellowCard, ref list);
    }
    else if(summary.TackleOutcome == TackleOutcome.RedCard)
    {
      this.AddRandomCommentaryFromModule_Foul(summary, CommentaryFactory.CommentaryModule.FoulRedCard, ref list);
    }
    else if(summary.TackleOutcome == TackleOutcome.SecondYellowCard)
    {
      this.AddRandomCommentaryFromModule_Foul(summary, CommentaryFactory.CommentaryModule.FoulSecondYellow, ref list);
    }
    else if(summary.TackleOutcome == TackleOutcome.None)
    {
      this.AddRandomCommentaryFromModule_Foul(summary, CommentaryFactory.CommentaryModule.FoulNoCard, ref list);
    }
    return list;
  }
  ///<summary>Adds a random localized commentary with all placeholders correctly replaced.</summary>
  private void AddRandomCommentaryFromModule_Offensive(OffensiveSummary summary, string moduleID, ref List<SimCommentary> list)
  {
    // The text for moduleID is requested with an empty argument array; names are inserted below by
    // plain string replacement rather than by formatting.
    string rawText = this.LocalizationService.GetTextWithRandomIndex(moduleID, new object[]{});
    // Each Replace swaps every occurrence of its token, so one template can name the same player
    // several times.
    string processedText = rawText.Replace(ATTACKING_TEAM, summary.AttackingTeamName)
                                  .Replace(DEFENDING_TEAM, summary.DefendingTeamName)
                                  .Replace(SHOOTER, summary.ShooterName)
                                  .Replace(FIRST_DEFENDER, summary.FirstDefenderName)
                                  .Replace(KEEPER, summary.KeeperName);

    // The assister replacement applies only when the runtime type is OpenPlaySummary.
    if(summary is OpenPlaySummary)
    {
      OpenPlaySummary openPlaySummary = summary as OpenPlaySummary;
      processedText = processedText.Replace(ASSISTER, openPlaySummary.AssisterName);
    }

    // Commentaries of multiple sentences are separated by '|'
    List<string> unprocessedCommentaries = Enumerable.ToList<string>((IEnumerable<string>)processedText.Split(new char[]{'|'}));
    // Splitting "A|B" gives two entries in template order. Text with no '|' gives one entry, and
    // an empty string gives one empty entry.
    list.AddRange(this.CreateCommentaries(summary, unprocessedCommentaries));
  }
  ///<summary>Adds a random localized foul commentary with all placeholders correctly replaced.</summary>
  private void AddRandomCommentaryFromModule_Foul(FoulSummary summary, string moduleID, ref List<SimCommentary> list)
  {
    string rawText = this.LocalizationService.GetTextWithRandomIndex(moduleID, new object[]{});
    // Foul templates fill attacker and defender names instead of shooter, keeper and assister.
    string processedText = rawText.Replace(ATTACKING_TEAM, summary.AttackingTeamName)
                                  .Replace(DEFENDING_TEAM, summary.DefendingTeamName)
                                  .Replace(ATTACKER, summary.AttackerName)
                                  .Replace(FIRST_DEFENDER, summary.DefenderName);

    // Commentaries of multiple sentences are separated by '|'
    List<string> unprocessedCommentaries = Enumerable.ToList<string>((IEnumerable<string>)processedText.Split(new char[]{'|'}));
    // FoulSummary is passed where an OffensiveSummary is expected, so the emblem and home flag
    // come from its attacking-side fields.
    list.AddRange(this.CreateCommentaries(summary, unprocessedCommentaries));
  }
  ///<summary>Parses a list of sentences and generates SimCommentary objects out of them</summary>
  private List<SimCommentary> CreateCommentaries(OffensiveSummary summary, List<string> commentaryTexts)
  {
    // Builds one SimCommentary per segment, in order; an empty input list gives an empty output.
    List<SimCommentary> outputList = new List<SimCommentary>();
    foreach(string text in commentaryTexts)
    {
      SimCommentary simCommentary = new SimCommentary();
      // Only a segment that is exactly "{goal}" is flagged. For example, "Shot|{goal}|Wow" yields
      // three entries and only the middle one has IsGoal set; that entry keeps the raw token as
      // its Commentary text.
      simCommentary.IsGoal = text == GOAL;
      simCommentary.Commentary = text;
      // The emblem is looked up once per segment, always from the attacking side's emblem id.
      simCommentary.TeamEmblem = EmblemDataModel.GetEmblem(summary.AttackingEmblemId);
      simCommentary.IsHome = summary.IsHomeAttacking;

      outputList.Add(simCommentary);
    }
    return outputList;
  }
  ///<summary>Generates additional custom commentary based on whether it's the first goal, comeback, goal close, draw, etc.</summary>
  private void AddGoalScenario(ref List<SimCommentary> list, OffensiveSummary summary)
  {
    // Scores already include the goal just scored, so 1-0 gives GoalFirst. That test must come
    // first, because 1-0 also satisfies the go-ahead test. Worked cases (attack vs defend): 2-2 is
    // tying, 1-2 is a small gap, 1-3 is still a big gap, 3-2 is go-ahead and 4-2 is a big lead.
    if((summary.CurrentAttackScore + summary.CurrentDefendScore) == 1)
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.GoalFirst, ref list);
    else if(summary.CurrentAttackScore == summary.CurrentDefendScore)
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.GoalTying, ref list);
    else if((summary.CurrentAttackScore + 1) == summary.CurrentDefendScore)
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.GoalSmallGD, ref list);
    else if((summary.CurrentAttackScore + 1) < summary.CurrentDefendScore)
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.GoalStillBigGD, ref list);
    else if(summary.CurrentAttackScore == (summary.CurrentDefendScore + 1))
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.GoalGoAhead, ref list);
    else if(summary.CurrentAttackScore > (summary.CurrentDefendScore + 1))
      this.AddRandomCommentaryFromModule_Offensive(summary, CommentaryFactory.CommentaryModule.GoalBigLead, ref list);
  }
  ///<summary>True if the teams is home and the coordinates are in the Y Home Defending 3rd or the team is away and the team coordinates are in the Y Away Defending 3rd</summary>
  private static bool IsInMyDefending3rd(bool isHomeTeam, GridPoint gridPoint)
  {
    // Rows 7 to 9 are the home side's defending third and rows 1 to 3 the away side's; any other
    // y, including values outside 1 to 9, returns false.
    if(isHomeTeam)
    {
      switch(gridPoint.y)
      {
        case 7:
        case 8:
        case 9:
          return true;
      }
      return false;
    }

    switch(gridPoint.y)
    {
      case 1:
      case 2:
      case 3:
        return true;
    }
    return false;
  }
  ///<summary>True if the team coordinates are in the Y Mid field</summary>
  private static bool IsInMidfield(GridPoint gridPoint)
  {
    // Rows 4 to 6 count as midfield regardless of side.
    switch(gridPoint.y)
    {
      case 4:
      case 5:
      case 6:
        return true;
    }

    return false;
  }
  ///<summary>True if the teams is home and the coordinates are in the Y Away Defending 3rd or the team is away and the team coordinates are in the Y Home Defending 3rd</summary>
  private static bool IsInMyAttacking3rd(bool isHomeTeam, GridPoint gridPoint)
  {
    // Mirror of IsInMyDefending3rd: home maps to rows 1 to 3 and away to rows 7 to 9.
    if(isHomeTeam)
    {
      switch(gridPoint.y)
      {
        case 1:
        case 2:
        case 3:
          return true;
      }
      return false;
    }

    switch(gridPoint.y)
    {
      case 7:
      case 8:
      case 9:
        return true;
    }
    return false;
  }
  ///<summary>True if the teams is home and the coordinates are in the Y Home defensive half or if the team is away and the coordinates are in the away defensive half</summary>
  private static bool IsInMyHalf(bool isHomeTeam, GridPoint gridPoint)
  {
    // Home's half is rows 6 to 9 and away's is rows 1 to 4, so row 5 belongs to neither half and
    // returns false for both.
    if(isHomeTeam)
    {
      switch(gridPoint.y)
      {
        case 6:
        case 7:
        case 8:
        case 9:
          return true;
      }
      return false;
    }

    switch(gridPoint.y)
    {
      case 1:
      case 2:
      case 3:
      case 4:
        return true;
    }
    return false;
  }
  ///<summary>Checks if it's a counter attack based on the history of positions</summary>
  private static bool IsCounter(OpenPlaySummary summary)
  {
    // True when either the past or the previous origin lies in the attacking team's own half. For
    // example, home attacking with PastOrigin y 3 and PreviousOrigin y 7 is a counter; with both
    // at y 3 it is not.
    if(!IsInMyHalf(summary.IsHomeAttacking, summary.PastOrigin))
      return IsInMyHalf(summary.IsHomeAttacking, summary.PreviousOrigin);
    else
      return true;
  }
  ///<summary>If the team coordinates x are in wings</summary>
  private static bool IsOnWing(GridPoint gridPoint)
  {
    // Only columns 1 and 5 count as wings; x 2, for example, does not.
    if(gridPoint.x != 1)
      return gridPoint.x == 5;
    else
      return true;
  }
  ///<summary>If the team coordinates are in the big box</summary>
  private static bool IsInBigBox(GridPoint gridPoint)
  {
    // Requires row 2, 3, 7 or 8 with x between 2 and 4 inclusive: (3,8) is inside, while (1,8) and
    // (3,9) are not.
    switch(gridPoint.y)
    {
      case 2:
      case 3:
      case 7:
      case 8:
        return gridPoint.x >= 2 && gridPoint.x <= 4;
    }
    return false;
  }
  ///<summary>If the team coordinates are in the small box</summary>
  private static bool IsInSmallBox(GridPoint gridPoint)
  {
    // Only x 3 at rows 2 or 8 qualifies, a subset of the big box.
    if(gridPoint.x == 3)
    {
      switch(gridPoint.y)
      {
        case 2:
        case 8:
          return true;
      }
    }
    return false;
  }

} // end CommentaryFactory

}
