/*
 * Supplies the backend base URL, the config URL and the production endpoint.
 */
namespace Alsanor.RoadToGlory.Net.Http {
    public interface IBackendHost
    {
        string Url { get; }
        string ConfigUrl { get; }

        string GetProductionEndpoint();
    }
}
