using System;
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.RoadToGlory.Assets
{
    public class AssetPool : IAssetPool
    {
        public event Action<string, GameObject> OnAssetReturnedToPool;

        private readonly Dictionary<string, Stack<GameObject>> _pools = new Dictionary<string, Stack<GameObject>>();
        private readonly Dictionary<GameObject, string> _paths = new Dictionary<GameObject, string>();
        private Transform _container;

        public GameObject GetFromPool(string path)
        {
            Stack<GameObject> pool;
            GameObject asset = null;
            if (_pools.TryGetValue(path, out pool))
            {
                while (asset == null && pool.Count > 0)
                {
                    asset = pool.Pop();
                }
            }
            if (asset == null)
            {
                asset = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path));
                _paths[asset] = path;
            }
            asset.transform.SetParent(null);
            asset.SetActive(true);
            return asset;
        }

        public T GetFromPool<T>(string path) where T : Component
        {
            return GetFromPool(path).GetComponent<T>();
        }

        public void ReturnToPool(GameObject asset)
        {
            string path;
            if (asset == null || !_paths.TryGetValue(asset, out path))
            {
                UnityEngine.Object.Destroy(asset);
                return;
            }
            if (_container == null)
            {
                var containerObject = new GameObject("AssetPool");
                containerObject.SetActive(false);
                _container = containerObject.transform;
            }
            asset.SetActive(false);
            asset.transform.SetParent(_container);
            if (!_pools.ContainsKey(path))
            {
                _pools[path] = new Stack<GameObject>();
            }
            if (_pools[path].Contains(asset))
            {
                return;
            }
            _pools[path].Push(asset);
            if (OnAssetReturnedToPool != null)
            {
                OnAssetReturnedToPool(path, asset);
            }
        }
    }
}
