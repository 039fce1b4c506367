using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Assets;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public abstract class AssetProvider<TAsset, TAssetData> : IAssetProvider<TAsset, TAssetData> where TAsset : MonoBehaviour
    {
        [Inject]
        public IAssetPool AssetPool { get; set; }

        private readonly List<KeyValuePair<TAsset, TAssetData>> _pairs = new List<KeyValuePair<TAsset, TAssetData>>();
        private bool _initialized;
        private bool _created;

        protected abstract List<TAssetData> SourceData { get; }

        protected abstract string ResourcePath { get; }

        protected virtual void OnInitializeData()
        {
        }

        protected abstract void OnCreateAsset(TAsset asset, TAssetData data);

        protected abstract void OnRefreshAsset(TAsset asset, TAssetData data);

        protected abstract void OnReturnAsset(TAsset asset, TAssetData data);

        public List<TAsset> Assets
        {
            get
            {
                CreateAssets();
                return _pairs.Select(x => x.Key).ToList();
            }
        }

        public IEnumerable<KeyValuePair<TAsset, TAssetData>> Pairs
        {
            get
            {
                CreateAssets();
                return _pairs.ToList();
            }
        }

        public void CreateAssets()
        {
            if (_created)
            {
                return;
            }
            if (!_initialized)
            {
                _initialized = true;
                OnInitializeData();
            }
            foreach (var data in SourceData)
            {
                var asset = AssetPool.GetFromPool<TAsset>(ResourcePath);
                OnCreateAsset(asset, data);
                _pairs.Add(new KeyValuePair<TAsset, TAssetData>(asset, data));
            }
            _created = true;
        }

        public void RefreshAssets()
        {
            if (!_created)
            {
                CreateAssets();
                return;
            }
            foreach (var pair in _pairs)
            {
                OnRefreshAsset(pair.Key, pair.Value);
            }
        }

        public void ReturnAssets()
        {
            foreach (var pair in _pairs)
            {
                OnReturnAsset(pair.Key, pair.Value);
                AssetPool.ReturnToPool(pair.Key.gameObject);
            }
            _pairs.Clear();
            _created = false;
        }
    }
}
