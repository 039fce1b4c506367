namespace Alsanor.RoadToGlory.Commands
{
    public enum ReleasePlayerFailReason
    {
        starting_lineup,
        backend_declined
    }
}
