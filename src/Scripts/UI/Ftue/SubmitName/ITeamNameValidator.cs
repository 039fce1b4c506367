/*
 * Maps a team name string to a ValidationResult in one call.
 */
namespace Alsanor.RoadToGlory.UI.Ftue.SubmitName
{
    public interface ITeamNameValidator
    {
        ValidationResult ValidateTeamName(string teamName);
    }
}
