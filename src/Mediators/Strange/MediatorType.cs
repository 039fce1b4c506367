namespace Alsanor.Strange.Mediators
{
    public enum MediatorType
    {
        Screen,
        Popup
    }
}
