/*
 * Declares a factory contract whose single method yields an IRequestQueue; implementations decide
 * construction.
 */
namespace Alsanor.RoadToGlory.Net.Http {
    public interface IRequestQueueFactory {
        IRequestQueue CreateRequestQueue();
    }
}
