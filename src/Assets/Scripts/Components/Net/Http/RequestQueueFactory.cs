/*
 * Creates a new RequestQueue on each call, which loads any persisted requests.
 */
namespace Alsanor.RoadToGlory.Net.Http
{
    public class RequestQueueFactory : IRequestQueueFactory
    {
        public IRequestQueue CreateRequestQueue()
        {
            return new RequestQueue();
        }
    }
}
