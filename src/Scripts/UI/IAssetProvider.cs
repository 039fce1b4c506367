/*
 * Generic over a MonoBehaviour asset type and any source type. It exposes the asset list,
 * asset-source pairs, and create, refresh and return calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public interface IAssetProvider<TAsset, TSource> where TAsset: MonoBehaviour
    {
        List<TAsset> Assets { get; }

        IEnumerable<KeyValuePair<TAsset, TSource>> Pairs { get; }

        void CreateAssets();

        void RefreshAssets();

        void ReturnAssets();
    }
}
