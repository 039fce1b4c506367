/*
 * Corner-kick summary: the inherited offensive fields plus an assister name.
 */
namespace Alsanor.RoadToGlory.Announcer{
public class CornerSummary : OffensiveSummary
{
  public string AssisterName { get; set; }

} // end CornerSummary

}
