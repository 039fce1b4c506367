namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface IAgeConfigPaser : IConfigParser
    {
    }
}
