/*
 * Exposes a settable OnLateUpdate Action; assigning it replaces any delegate already set.
 */
using System;

namespace Alsanor.RoadToGlory.Util
{
    public interface IUnityCallbackReceiver
    {
        Action OnLateUpdate { get; set; }
    }
}
