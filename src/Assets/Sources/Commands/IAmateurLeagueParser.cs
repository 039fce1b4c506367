using Alsanor.RoadToGlory.Commands.Config;

namespace Alsanor.RoadToGlory.Commands
{
    public interface IAmateurLeagueParser : IConfigParser
    {
    }
}
