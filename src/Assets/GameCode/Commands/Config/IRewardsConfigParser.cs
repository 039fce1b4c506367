namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface IRewardsConfigParser : IConfigParser
    {
    }
}
