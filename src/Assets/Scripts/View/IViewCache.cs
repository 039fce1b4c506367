using UnityEngine;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.View
{
    public interface IViewCache
    {
        GameObject GetViewInstance(string name, ViewType viewType);
        IMediatableView GetMediatableView(GameObject view);
        void PurgeCache();
    }
}
