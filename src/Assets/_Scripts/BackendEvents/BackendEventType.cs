namespace Alsanor.RoadToGlory.BackendEvents
{
    public enum BackendEventType
    {
        league_progression
    }
}
