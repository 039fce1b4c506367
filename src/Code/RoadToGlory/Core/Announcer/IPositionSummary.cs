namespace Alsanor.RoadToGlory.Announcer
{
    public interface IPositionSummary
    {
    }
}
