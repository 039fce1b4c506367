/*
 * A plain settable holder for a user's emblem, home jersey and away jersey ids.
 */
namespace Alsanor.RoadToGlory.User
{
    public class UserCustomizationData : IUserCustomizationData
    {
        public int EmblemId { get; set; }
        public int HomeJerseyId { get; set; }
        public int AwayJerseyId { get; set; }
    }
}
