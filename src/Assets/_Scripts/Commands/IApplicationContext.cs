namespace Alsanor.RoadToGlory
{
    public interface IApplicationContext
    {
    }
}
