using System;
using UnityEngine;

namespace Alsanor.RoadToGlory.Util
{
    public class UnityCallbackReceiver : MonoBehaviour, IUnityCallbackReceiver
    {
        public Action OnLateUpdate { get; set; }

        private void LateUpdate()
        {
            if (OnLateUpdate != null)
            {
                OnLateUpdate();
            }
        }
    }
}
