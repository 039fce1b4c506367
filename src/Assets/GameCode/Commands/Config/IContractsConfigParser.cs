namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface IContractsConfigParser : IConfigParser
    {
    }
}
