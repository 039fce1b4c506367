namespace Alsanor.RoadToGlory.BackendEvents.Parsers
{
    public interface ILeagueProgressionEventHandler
    {
        BackendEventType EventKey { get; }
    }
}
