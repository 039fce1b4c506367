using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class EmblemGridCell : CustomizationKitGridCell
    {
        public Image EmblemImage;

        public event Action<EmblemGridCell> OnCellClick;

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (OnCellClick != null)
                OnCellClick(this);
        }

        public override void RemoveListeners()
        {
            OnCellClick = null;
        }
    }
}
