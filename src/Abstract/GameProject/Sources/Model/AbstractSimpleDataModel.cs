/*
 * Base class for models that keep one object of type T in storage under a key that each subclass
 * supplies. The object is loaded lazily on first access and written back through Save.
 */
using System;
using Alsanor.RoadToGlory.Persistance;

namespace Alsanor.RoadToGlory.Models {

    public abstract class AbstractSimpleDataModel<T> where T : class, new() {

        [Inject]
        public IBaconStorage Storage { get; set; }

        public Action OnChange { get; set; }

        private T _actualData;

        protected abstract string StorageKey { get; }

        /// <summary>
        /// First access loads the stored object or creates an empty T, so Storage must be injected
        /// before any read.
        /// </summary>
        protected T _data {
            get {
                if (_actualData == null) {
                    if (Storage.Exists (StorageKey)) {
                        _actualData = Storage.Load<T> (StorageKey);
                    } else {
                        _actualData = new T ();
                    }
                }
                return _actualData;
            }
        }

        [PostConstruct]
        public void OnPostConstruct() {
        }

        /// <summary>
        /// Saves first and then invokes OnChange, so listeners see data that is already persisted.
        /// </summary>
        protected void Save() {
            Storage.Save(StorageKey, _data, false);
            if (OnChange != null) {
                OnChange();
            }
        }
    }
}
