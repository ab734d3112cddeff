/*
 * Turns Unity pointer and drag callbacks on one UI item into events that carry the configured
 * receiver and GameItem. Configure binds the receiver, the item and an optional ScrollRect, and
 * ConfigureSlot also replaces all handlers with a single drop rule. A drag that starts with an
 * item ends with a raycast to find the receiver under the pointer, while a drag on an empty item
 * scrolls instead. _isClick and _isDragging carry the gesture state between callbacks.
 */
using System;
using ConcreteSharedLogic.src.Items;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SimpleUI.Inventory
{
    public class UIGameItemTouchHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Transform CustomProxyTransfrom;

        private IGameItemReciever _reciever;
        private ScrollRect _scrollRect;
        private bool _isClick;
        private bool _isDragging;

        public event Action<IGameItemReciever, GameItem> DragStartedEvent;
        public event Action<IGameItemReciever> DragEndedEvent;
        public event Action<IGameItemReciever, GameItem> DoubleClickEvent;
        public event Action<GameItem, IGameItemReciever, IGameItemReciever> DragEndHitted;
        public event Action<IGameItemReciever, GameItem> OneClickEvent;
        public event Action<IGameItemReciever, GameItem> ScrollUseEvent;
        public event Action<IGameItemReciever, GameItem> OneClickPointerUpEvent;

        public GameItem Item { get; private set; }

        public void Configure(IGameItemReciever reciever, GameItem item, ScrollRect scrollRect)
        {
            _reciever = reciever;
            Item = item;
            _scrollRect = scrollRect;
        }

        public void ConfigureSlot(IGameItemReciever slot, GameItem item)
        {
            // Clearing first matters because ConfigureSlot runs on every slot refresh; without it
            // the drop handler would be added again each time and would run once for every
            // refresh.
            ClearEvents();
            Configure(slot, item, null);
            DragEndHitted += (dragged, sender, reciever) =>
            {
                // Here sender is this slot and reciever is the object the drag ended on, so the
                // drop target decides whether it accepts from the slot.
                if (reciever.CanRecieve(sender))
                {
                    reciever.RecieveGameItem(sender);
                }
            };
        }

        public void ClearEvents()
        {
            DragStartedEvent = null;
            DragEndedEvent = null;
            DoubleClickEvent = null;
            DragEndHitted = null;
            OneClickEvent = null;
            ScrollUseEvent = null;
            OneClickPointerUpEvent = null;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // A first press (clickCount 1) counts as a click, but the second press of a double
            // click does not, so OneClickEvent fires once per double click.
            _isClick = eventData.clickCount < 2;
            if (_isClick && OneClickEvent != null)
            {
                OneClickEvent(_reciever, Item);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // OnBeginDrag clears _isClick, so a press that turned into a drag raises no pointer-up
            // click.
            if (_isClick && OneClickPointerUpEvent != null)
            {
                OneClickPointerUpEvent(_reciever, Item);
            }
            _isClick = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.clickCount == 2 && DoubleClickEvent != null)
            {
                DoubleClickEvent(_reciever, Item);
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            _isClick = false;
            // With no item, the gesture is treated as scrolling rather than dragging.
            _isDragging = Item != null;
            if (!_isDragging)
            {
                if (ScrollUseEvent != null)
                {
                    ScrollUseEvent(_reciever, Item);
                }
                return;
            }
            if (DragStartedEvent != null)
            {
                DragStartedEvent(_reciever, Item);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!_isDragging && _scrollRect != null)
            {
                // The drag is scaled to the screen height: a delta.y of 108 on a 1080-pixel screen
                // lowers the position by 0.1. Slots have no ScrollRect, so nothing moves there.
                _scrollRect.verticalNormalizedPosition -= eventData.delta.y / Screen.height;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!_isDragging)
            {
                return;
            }
            _isDragging = false;
            if (DragEndedEvent != null)
            {
                DragEndedEvent(_reciever);
            }
            // The raycast hit can be null when the drag ends, so pointerEnter is used as a
            // fallback.
            var target = eventData.pointerCurrentRaycast.gameObject;
            if (target == null)
            {
                target = eventData.pointerEnter;
            }
            // GetComponentInParent lets the receiver sit on the hit object or on any of its
            // ancestors.
            var reciever = target == null ? null : target.GetComponentInParent<IGameItemReciever>();
            if (reciever != null && DragEndHitted != null)
            {
                DragEndHitted(Item, _reciever, reciever);
            }
        }
    }
}
