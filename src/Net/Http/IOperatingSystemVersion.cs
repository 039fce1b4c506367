/*
 * Declares a contract exposing one read-only Version string; implementations decide its source.
 */
namespace Alsanor.RoadToGlory.Net.Http 
{
    public interface IOperatingSystemVersion
    {
        string Version { get; }
    }
}
