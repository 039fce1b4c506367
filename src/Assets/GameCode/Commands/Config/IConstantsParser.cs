namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface IConstantsParser : IConfigParser
    {
    }
}
