namespace Alsanor.RoadToGlory.Commands
{
    public enum BackendExceptionLogType
    {
        Error,
        Fatal,
        Warning
    }
}
