using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Alsanor.RoadToGlory.UI
{
    public class TapListener : MonoBehaviour, IPointerClickHandler
    {
        public event Action OnTapped;

        public void OnPointerClick(PointerEventData eventData)
        {
            OnTapped?.Invoke();
        }
    }
}
