namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface IAppStoresConfigParser : IConfigParser
    {
    }
}
