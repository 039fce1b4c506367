using System;
using UnityEngine;

namespace Alsanor.RoadToGlory.Assets
{
    public interface IAssetPool
    {
        event Action<string, GameObject> OnAssetReturnedToPool;

        GameObject GetFromPool(string path);

        T GetFromPool<T>(string path) where T : Component;

        void ReturnToPool(GameObject asset);
    }
}
