namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface ITrainConfigParser : IConfigParser
    {
    }
}
