namespace Alsanor.Strange.Mediators
{
    public interface IMediatableView
    {
    }
}
