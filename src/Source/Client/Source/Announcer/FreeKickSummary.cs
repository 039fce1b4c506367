/*
 * Free-kick summary adding nothing beyond the inherited offensive summary fields.
 */
namespace Alsanor.RoadToGlory.Announcer{
public class FreeKickSummary : OffensiveSummary
{

} // end FreeKickSummary

}
