/*
 * Base behaviour for pointer-driven items that also pan the view. Clicks, and pointer entries made
 * while the left button is held, are re-raised as the Clicked and PointerDown events, and drag
 * deltas go to the shared Panner instance. Subclasses set _pointerOverNotDraggbleArea to stop a
 * drag from panning, and OnEndDrag clears both flags.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.BELBEREL_Engine.Scripts.Common
{
    public class DraggbleObject : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IDragHandler,
        IEndDragHandler, IBeginDragHandler
    {
        protected bool _isInDrag;
        protected bool _pointerOverNotDraggbleArea = false;

        public event Action<DraggbleObject> Clicked;

        public event Action<DraggbleObject> PointerDown;

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Clicked?.SafeInvoke(this);
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            // Entries are reported only while the left button is held, so sliding a pressed
            // pointer across items raises PointerDown for each item it enters.
            if (!Input.GetMouseButton(0))
            {
                return;
            }

            PointerDown?.SafeInvoke(this);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            Panner.instance.StopDragCoroutine();
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (Panner.instance == null || _pointerOverNotDraggbleArea)
            {
                return;
            }

            _isInDrag = true;

            Panner.instance.Pan(eventData.delta);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            // No smooth release happens when the pan is past its maximum distance or when the
            // pointer was flagged as over a non-draggable area.
            if (!Panner.instance.IsOverflowMaxDistance && !_pointerOverNotDraggbleArea)
            {
                Panner.instance.SmoothlyEndDrag(eventData);
            }

            _isInDrag = false;
            _pointerOverNotDraggbleArea = false;
        }

        protected virtual void Show(bool value)
        {
        }

        private void OnDestroy()
        {
            // Releases the subscriber references held by both events when the object is destroyed.
            Clicked = null;
            PointerDown = null;
        }
    }
}
