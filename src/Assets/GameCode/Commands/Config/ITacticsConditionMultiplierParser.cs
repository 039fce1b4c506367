namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface ITacticsConditionMultiplierParser : IConfigParser
    {
    }
}
