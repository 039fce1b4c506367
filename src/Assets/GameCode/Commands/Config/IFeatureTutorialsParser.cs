namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface IFeatureTutorialsParser : IConfigParser
    {
    }
}
