namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface ITaskConfigParser : IConfigParser
    {
    }
}
