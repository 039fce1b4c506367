namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface IPaymentsConfigParser : IConfigParser
    {
    }
}
