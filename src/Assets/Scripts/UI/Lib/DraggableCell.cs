/*
 * A UI cell that either follows the pointer while dragged and reports click and drag events tagged
 * with its cellID, or hands the gesture up to its ancestors. OnBeginDrag makes that choice once
 * per gesture and keeps it in routeToParent, so OnDrag and OnEndDrag send every event of that
 * gesture the same way. isDragging is set from the start to the end of a drag, and while it is set
 * clicks do not reach OnCellClick.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Assertions;

namespace Alsanor.RoadToGlory.UI
{
    public class DraggableCell : MonoBehaviour,
        IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
    {
        public event Action<DraggableCell, string> OnCellClick;
        public event Action<DraggableCell, string> OnCellStartDrag;
        public event Action<DraggableCell, string, PointerEventData> OnCellDrag;
        public event Action<DraggableCell, string, PointerEventData> OnCellEndDrag;

        public string cellID;
        public CanvasGroup CanvasGroup;
        public bool isDraggable;
        private bool _interactive = true;
        private bool routeToParent;
        private bool isDragging = false;
        public Vector3 InitialPosition;

        public bool Interactive
        {
            get { return _interactive; }
            // Non-interactive cells are drawn at half alpha and raise none of their own events,
            // though gestures routed to ancestors still pass through.
            set
            {
                if (CanvasGroup != null)
                    CanvasGroup.alpha = value ? 1f : 0.5f;
                _interactive = value;
            }
        }

        public bool IsDragging
        {
            get
            {
                return isDragging;
            }
        }

        public void ClearCallbacks()
        {
            OnCellClick = null;
            OnCellStartDrag = null;
            OnCellDrag = null;
            OnCellEndDrag = null;
        }


        public void OnPointerClick(PointerEventData eventData)
        {
            if (Interactive && !isDragging && OnCellClick != null)
                OnCellClick(this, cellID);
        }
        
        public void OnBeginDrag(PointerEventData eventData)
        {
            // Mostly horizontal motion or a non-draggable cell routes the gesture to ancestors.
            // For example, delta (5, 2) is routed, while (1, 4) on a draggable cell drags the
            // cell; equal magnitudes also drag the cell.
            routeToParent = System.Math.Abs(eventData.delta.x) > System.Math.Abs(eventData.delta.y);
            routeToParent |= !isDraggable;
            isDragging = true;

            if (routeToParent)
            {
                RouteToParent<IBeginDragHandler>(parent => parent.OnBeginDrag(eventData));
            }
            else if (Interactive)
            {
                if (OnCellStartDrag != null)
                    OnCellStartDrag(this, cellID);

                InitialPosition = transform.position;
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (routeToParent)
            {
                RouteToParent<IDragHandler>(parent => parent.OnDrag(eventData));
            }
            else if (Interactive)
            { 
                // Moves the cell to the pointer's position as given by the event, with no offset
                // from where it was grabbed.
                transform.position = eventData.position;

                if (OnCellDrag != null)
                    OnCellDrag(this, cellID, eventData);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (routeToParent)
            {
                RouteToParent<IEndDragHandler>(parent => parent.OnEndDrag(eventData));
            }
            else if (Interactive)
            {
                if (OnCellEndDrag != null)
                    OnCellEndDrag(this, cellID, eventData);
            }

            isDragging = false;
        }

        private void RouteToParent<T>(Action<T> action) where T : IEventSystemHandler
        {
            // Starts at the immediate parent and climbs to the root, invoking the action on every
            // component of type T found on every ancestor, not just the nearest one.
            var child = transform.parent;
            while (child != null)
            {
                var components = child.GetComponents<Component>();
                foreach (var component in components)
                {
                    if (component is T)
                    {
                        action((T)(IEventSystemHandler)component);
                    }
                }

                child = child.parent;
            }
        }
    }

}//Close namespace	
