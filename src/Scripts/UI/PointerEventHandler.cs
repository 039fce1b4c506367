using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Alsanor.RoadToGlory.UI
{
    public class PointerEventHandler : MonoBehaviour, IPointerClickHandler
    {
        public event Action OnClick;

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClick?.Invoke();
        }
    }
}
