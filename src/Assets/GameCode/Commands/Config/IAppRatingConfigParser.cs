namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface IAppRatingConfigParser : IConfigParser
    {
    }
}
