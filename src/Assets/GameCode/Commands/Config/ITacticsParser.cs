namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface ITacticsParser : IConfigParser
    {
    }
}
