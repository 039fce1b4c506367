namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface ISpecialAbilitiesParser : IConfigParser
    {
    }
}
