namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface ISponsorConfigParser : IConfigParser
    {
    }
}
