using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Alsanor.RoadToGlory.UI
{
    public class TableViewCell : MonoBehaviour, IPointerClickHandler
    {
        public Action<TableViewCell> OnCellClick;

        protected virtual bool DoAnimate
        {
            get { return false; }
        }

        protected virtual bool Interactable
        {
            get { return true; }
        }

        public virtual void Awake()
        {
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (Interactable && OnCellClick != null)
            {
                OnCellClick(this);
            }
        }
    }
}
