namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface ILevelMultiplierParser : IConfigParser
    {
    }
}
