/*
 * Three settable integer IDs for away jersey, emblem and home jersey.
 */
namespace Alsanor.RoadToGlory.User
{
    public interface IUserCustomizationData
    {
        int AwayJerseyId { get; set; }
        int EmblemId { get; set; }
        int HomeJerseyId { get; set; }
    }
}
