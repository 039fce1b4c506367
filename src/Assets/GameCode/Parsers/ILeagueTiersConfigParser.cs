using Alsanor.RoadToGlory.Commands.Config;

namespace Alsanor.RoadToGlory.Parser
{
    public interface ILeagueTiersConfigParser : IConfigParser
    {
    }
}
