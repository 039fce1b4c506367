/*
 * Keeps one instantiated view GameObject per name and view type, loading the prefab from Resources
 * by name on its first request. PurgeCache destroys every cached instance that is inactive in the
 * hierarchy and removes its mediator through the injected mediator cache, while active instances
 * stay cached.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.View
{
    public class ViewCache : IViewCache
    {
        private Dictionary<string, GameObject> viewInstances = new Dictionary<string, GameObject>();

        [Inject]
        public IMediatorCache mediatorCache { get; set; }

        public GameObject GetViewInstance(string name, ViewType viewType)
        {
            // Keying by name plus view type gives each view type its own instance, even when
            // several view types share one prefab name.
            string key = CreateKey(name, viewType);
            if (!viewInstances.ContainsKey(key))
            {
                viewInstances[key] = CreateViewInstance(name);
            }

            return viewInstances[key];
        }

        public IMediatableView GetMediatableView(GameObject view)
        {
            IMediatableView mediatable = view.GetComponent(typeof(IMediatableView)) as IMediatableView;
            return mediatable;
        }

        private string CreateKey(string name, ViewType viewType)
        {
            return name + "_" + viewType;
        }

        private GameObject CreateViewInstance(string name)
        {
            // Load returns null for an unknown name, and Instantiate then throws.
            GameObject view = Resources.Load(name) as GameObject;
            return Object.Instantiate(view);
        }

        public void PurgeCache()
        {
            List<string> removedKeys = new List<string>();
            foreach (KeyValuePair<string,GameObject> pair in viewInstances)
            {
                GameObject view = pair.Value;
                if (!view.activeInHierarchy)
                {
                    removedKeys.Add(pair.Key);
                    IMediatableView mediatableView = GetMediatableView(view);
                    mediatorCache.RemoveByView(mediatableView);
                    Object.Destroy(view);
                }
            }

            // Keys are removed only after the loop, because changing a Dictionary while
            // enumerating it throws.
            foreach (string removedKey in removedKeys)
            {
                viewInstances.Remove(removedKey);
            }
        }
    }
}
