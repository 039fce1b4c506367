/*
 * Holds backend requests in first-in, first-out order, capped at MaxSize, and saves or restores
 * the whole list through DataCrypt under one fixed key. The constructor loads any saved list in
 * place of the empty one. Saving happens only when PersistData is called.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.RoadToGlory.Persistance;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class RequestQueue : IRequestQueue
    {
        public const int MaxSize = 100;
        const string DataPath = "BACKEND_REQUEST_PATH";

        List<IBackendRequest> _queue = new List<IBackendRequest>(); 
        
        public RequestQueue()
        {
            LoadPersistedData();
        }

        public void Enqueue(IBackendRequest request)
        {
            // At the cap a request is dropped and only logged: a 101st enqueue leaves the queue at
            // 100.
            if (_queue.Count < MaxSize)
            {
                _queue.Add(request);
            }
            else
            {
                Debug.Log("REQUEST QUEUE REACHED MAX LIMIT "+MaxSize);
            }
        }

        /// <summary>
        /// On an empty queue Peak gives null and Remove(null) finds nothing, so null is returned.
        /// </summary>
        public IBackendRequest Dequeue()
        {
            var item = Peak();
            _queue.Remove(item);
            return item;
        }

        public IBackendRequest Peak()
        {
            if (HasData())
            {
                var item = _queue[0];
                return item;
            }

            return null;
        }

        public bool HasData()
        {
            return _queue.Count > 0;
        }

        public void FlushQueue()
        {
            _queue.Clear();
        }

        public void PersistData()
        {
            DataCrypt.Save(_queue, DataPath);
        }

        void LoadPersistedData()
        {
            if (DataCrypt.Exists(DataPath))
            {
                _queue = DataCrypt.Load<List<IBackendRequest>>(DataPath);
            }
        }
    }
}
