/*
 * Queue of backend requests with enqueue, dequeue, Peak, a check for data, flushing and
 * persistence.
 */
namespace Alsanor.RoadToGlory.Net.Http {
    public interface IRequestQueue {
        void Enqueue(IBackendRequest request);

        IBackendRequest Dequeue();

        IBackendRequest Peak();

        bool HasData();

        void FlushQueue();

        void PersistData();
    }
}
