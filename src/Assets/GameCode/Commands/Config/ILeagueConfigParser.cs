namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface ILeagueConfigParser : IConfigParser
    {
    }
}
