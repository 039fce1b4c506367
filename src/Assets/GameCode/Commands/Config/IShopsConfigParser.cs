namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface IShopsConfigParser : IConfigParser
    {
    }
}
