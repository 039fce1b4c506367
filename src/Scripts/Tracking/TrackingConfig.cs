/*
 * Holds one const string, URL, which is fixed at build time and cannot be changed at runtime.
 */
namespace Alsanor.RoadToGlory.Tracking
{
    public static class TrackingConfig
    {
        public const string URL = "bfa.t.analytics.example/w";
    }
}
