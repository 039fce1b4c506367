/*
 * Declares an EnvironmentType enum, whose Dev member is value 0 and the default. It also declares
 * an interface with platform checks, URL opening and environment lookup.
 */
namespace Alsanor.RoadToGlory.Util
{
    public enum EnvironmentType
    {
        Dev,
        Staging,
        Production
    }

    public interface IBaconEnvironment
    {
        bool IsAndroid();
        bool IsEditor();
        bool IsIOS();
        bool IsOnNativePlatform();
        void OpenURL(string url);
        EnvironmentType GetEnvironmentType();
    }
}
