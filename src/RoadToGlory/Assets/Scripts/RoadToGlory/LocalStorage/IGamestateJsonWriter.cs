namespace Alsanor.RoadToGlory.LocalStorage
{
    public interface IGamestateJsonWriter
    {
        string CreateJsonFormattedGamestate();
    }
}
