/*
 * Builds and maintains the scrolling grid of inventory slot views for one storage and routes each
 * slot's touch events to the inventory view. Init binds a storage and subscribes Refresh to its
 * OnUpdate. Each Refresh then reuses existing slot elements, trims any extra ones, creates missing
 * ones, rewires their touch handlers, and pads the grid with locked placeholders up to an optional
 * total. MoveItemImageTo plays a chain of icon fly-out tweens one item at a time. Each tween's
 * completion starts the next, and ClearAnimations or OnDisable cancels the chain.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using ConcreteSharedLogic.src.Items;
using SimpleUI.Inventory;

using UnityEngine.UI;
using System.Linq;
using SharedLogic;
using System;
using DarkTonic.MasterAudio;

public class InventoryElementsController : MonoBehaviour
{
    [SerializeField] private GameObject _content;
    [SerializeField] private InventoryElement _sampleElement;
    [SerializeField] private GameObject _lockedObj;
    /// <summary>
    /// Placeholder objects appended after the real slots when a locked total is set; they are
    /// children of _content like the slots.
    /// </summary>
    private List<GameObject> _lockedSprites = new List<GameObject>();
    [SerializeField] private ScrollRect _scrollRect;

    private IInventoryStorage _storage;
    private Transform _proxyTransform;
    private InventoryView _inventoryView;
    private int _lockedSize;

    private const float ScrollSensivity = 0.005f;

    /// <summary>
    /// Pending fly-out targets, keyed by item id; MoveItemImageTo consumes entries from it as it
    /// goes.
    /// </summary>
    private Dictionary<string, Vector3> _anims = new Dictionary<string, Vector3>();
    private List<GameObject> _flyingObjs = new List<GameObject>();

    /// <summary>
    /// Slot elements in storage order, so index i shows stack i; an empty list makes the next
    /// Refresh rebuild from scratch.
    /// </summary>
    private List<InventoryElement> _currentObjs;

    private Filter _currentFilter;

    /// <summary>
    /// Recreated on every Refresh and cleared when elements are destroyed.
    /// </summary>
    private Dictionary<GameObject, GameItem> _selectedObjects;
    private IGameItemReciever _sender;
    private bool _canSelect;

    /// <summary>
    /// A lockedSize of -1 means no locked placeholders are shown.
    /// </summary>
    public void Init(IInventoryStorage storage, Transform proxyTransform, InventoryView inventoryView, int lockedSize = -1)
    {
        // Unsubscribing from the previous storage stops it from still triggering Refresh on this
        // controller.
        if (_storage != null)
            _storage.OnUpdate -= Refresh;
        _inventoryView = inventoryView;
        _proxyTransform = proxyTransform;
        _storage = storage;
        // Starting from an empty list sends the following Refresh down the full-rebuild path.
        _currentObjs = new List<InventoryElement>();
        _lockedSize = lockedSize;
        storage.OnUpdate += Refresh;
        Refresh();
    }

    private void DestroyAllElements()
    {
        if (_selectedObjects != null)
        {
            _selectedObjects.Clear();
        }
        // Destroys every child of _content, slots and locked placeholders alike, so the
        // placeholder list is cleared to match.
        foreach (Transform obj in _content.transform)
        {
            Destroy(obj.gameObject);
        }
        _lockedSprites.Clear();
    }
    bool restarted;
    public void Refresh()
    {
        int size = _storage.GetStorageStacksCount();
        if (!_currentObjs.Any())
        {
            DestroyAllElements();
        }
        else
        {
            // Surplus elements past the new stack count are removed from the list and destroyed;
            // the remaining ones are reused below.
            if (size < _currentObjs.Count)
            {
                var toRemove = _currentObjs.GetRange(size, _currentObjs.Count - size);
                _currentObjs.RemoveRange(size, _currentObjs.Count - size);
                foreach (var el in toRemove)
                {
                    Destroy(el.gameObject);
                }
            }
        }
        var stacks = _storage.GetAllStorageStacksItems();
        for (var i = 0; i < size; i++)
        {
            SharedLogic.ConcreteSharedLogic.Items.GameItemsStack stack;
            try
            {
                stack = stacks.Count > i ? stacks[i] : null;
            }
            catch (Exception e)
            {
                // Logs the list size and index before rethrowing, to show which stack lookup
                // failed.
                Debug.LogError(stacks.Count + " " + i);
                throw;
            }
            var shouldCreate = (i >= _currentObjs.Count);
            InventoryElement invElement;
            if (shouldCreate)
            {
                invElement = Instantiate(_sampleElement, _content.transform, false);
                _currentObjs.Add(invElement);
            }
            else
            {
                invElement = _currentObjs[i];
                // Reused elements drop their old handler subscriptions first so that the additions
                // below do not stack up across refreshes.
                invElement.ClearEvents();
            }
            // The index passed on is offset by the storage's ElementsOffset, so it is the stack's
            // index inside the storage rather than its position in this grid.
            invElement.SetStorage(stack, i + _storage.ElementsOffset, _storage);
            var gameItem = stack.IsEmpty() ? null : Definitions.Get<GameItem>(stack.ItemId);
            var touchHandler = invElement.GetTouchHandler();
            touchHandler.CustomProxyTransfrom = _proxyTransform;
            touchHandler.Configure(invElement, gameItem, _scrollRect);
            touchHandler.DragStartedEvent += ShowAvaliableSlots;
            touchHandler.DragEndedEvent += UnshowAvaliableSlots;
            touchHandler.DoubleClickEvent += ProceedDoubleClick;
            touchHandler.DragEndHitted += ProceedDragOnHit;
            touchHandler.OneClickEvent += ProceedOneClick;
            touchHandler.ScrollUseEvent += ProceedStartScroll;
            touchHandler.OneClickPointerUpEvent += ProceedOneClickPointerUp;
        }
        if (_lockedSize != -1)
        {
            // Computes how many placeholders are still missing; for example, a locked size of 20
            // with 12 slots and 5 placeholders spawns 3 more.
            var toSpawnLocked = _lockedSize - _currentObjs.Count - _lockedSprites.Count;
            if (toSpawnLocked < 0)
            {
                for (var i = 0; i < Mathf.Abs(toSpawnLocked); i++)
                {
                    // Removes the surplus from the front, for example 3 of 8 placeholders when the
                    // slots grow to 15.
                    var obj = _lockedSprites[0];
                    Destroy(obj);
                    _lockedSprites.RemoveAt(0);
                }
                for (var i = 0; i != _lockedSprites.Count; i++)
                {
                    // Newly instantiated slots are appended after the existing placeholders, so
                    // the remaining placeholders are moved back to the end of the grid.
                    _lockedSprites[i].transform.SetAsLastSibling();
                }
            }
            else if (toSpawnLocked > 0)
            {
                for (var i = 0; i < Mathf.Abs(toSpawnLocked); i++)
                {
                    var obj = Instantiate(_lockedObj, _content.transform, false);
                    _lockedSprites.Add(obj);
                }
            }
        }
        _selectedObjects = new Dictionary<GameObject, GameItem>();
        _inventoryView.DeselectAll(true);
    }

    private void ProceedStartScroll(IGameItemReciever sender, GameItem item)
    {
        _inventoryView.DeselectAll(false);
    }

    private void ProceedDoubleClick(IGameItemReciever sender, GameItem item)
    {
        _inventoryView.ProccedDoubleClick(sender, item);
    }

    /// <summary>
    /// _canSelect is true only when the click comes from a different slot than the last one.
    /// Clicking the same slot again therefore deselects it, and a third click selects it again.
    /// </summary>
    private void ProceedOneClick(IGameItemReciever sender, GameItem item)
    {
        _canSelect = (_sender != sender);
        _sender = sender;
        _inventoryView.DeselectAll(false);
        PlayGUISound();
    }

    private void ProceedOneClickPointerUp(IGameItemReciever sender, GameItem item)
    {
        // For a repeat click, _sender is forgotten so that the next click on that slot counts as
        // new.
        if (!_canSelect)
        {
            _sender = null;
            return;
        }
        _inventoryView.SetSelected(sender);
    }

    public void DeselectAllAtThis()
    {
        if (_currentObjs != null)
        {
            foreach(var inventoryElement in _currentObjs)
            {
                inventoryElement.SetSelected(false);
            }
        }
    }

    /// <summary>
    /// The drop happens only when the target accepts this sender; otherwise it does nothing.
    /// </summary>
    private void ProceedDragOnHit(GameItem item, IGameItemReciever sender, IGameItemReciever reciever)
    {
        if (reciever.CanRecieve(sender))
        {
            reciever.RecieveGameItem(sender);
        }
    }

    public void ShowAvaliableSlots(IGameItemReciever sender, GameItem item)
    {
        _inventoryView.ColoriseRecievers(sender);
    }
    public void UnshowAvaliableSlots(IGameItemReciever sender)
    {
        _inventoryView.DeselectAll(false);
    }

    public void Clear()
    {
        DestroyAllElements();
        if (_storage != null)
            _storage.OnUpdate -= Refresh;
        _storage = null;
    }

    private void PlayGUISound()
    {
        MasterAudio.PlaySound("GUI (1)");
    }

    /// <summary>
    /// Takes a map from item id to world position and animates one icon at a time. Keys with no
    /// matching slot are dropped without animating, and the loop stops at the first key that starts
    /// a tween. Because the caller's dictionary is stored directly, its entries are removed as they
    /// are processed.
    /// </summary>
    public void MoveItemImageTo(Dictionary<string, Vector3> values)
    {
        ClearAnimations();
        _anims = values;
        if (!_anims.Any())
            return;
        var keysList = _anims.Keys.ToList();
        string selectedKey = string.Empty;
        for (var i = 0; i < keysList.Count; i++)
        {
            var val = _anims[keysList[i]];
            selectedKey = keysList[i];
            if (PlayAnim(selectedKey, val))
            {
                _anims.Remove(selectedKey);
                break;
            }
            else
            {
                _anims.Remove(selectedKey);
            }
        }
    }

    private enum Filter
    {
        All,
        Food,
        Resources,
        Equipment,
        Tools,
        Weapons,
        Structures,
    }

    /// <summary>
    /// Returns true and starts a tween for the first non-empty slot holding the given item id, and
    /// false when no slot holds it.
    /// </summary>
    private bool PlayAnim(string itemId, Vector3 value)
    {
        for (var i = 0; i < _currentObjs.Count; i++)
        {
            var slot = _currentObjs[i];
            if (!slot.IsEmpty && slot.Item.Id == itemId)
            {
                // Clones the slot icon under the SimpleUI root with world position kept, so the
                // copy starts exactly over the slot. It is made slightly transparent and then
                // moves to the target over 1.5 seconds.
                var flyingObj = Instantiate(slot._icon.gameObject, SimpleUI.SimpleUI.Instance.transform, true);
                var col = flyingObj.GetComponent<Image>().color;
                col.a = 0.83f;
                flyingObj.GetComponent<Image>().color = col;
                _flyingObjs.Add(flyingObj);

                flyingObj.transform.DOMove(value, 1.5f).OnComplete(() =>
                {
                    Destroy(flyingObj);
                    // When the tween finishes, the next animation is started from the remaining
                    // entries.
                    MoveItemImageTo(_anims);
                });
                return true;
            }
        }
        return false;
    }

    public void ClearAnimations()
    {
        for (var i = 0; i < _flyingObjs.Count; i++)
        {
            var obj = _flyingObjs[i];
            if (obj != null)
            {
                // DOTween's DOKill without completion skips OnComplete, so a killed tween does not
                // continue the chain.
                obj.transform.DOKill();
                Destroy(obj);
            }
        }
        _flyingObjs.Clear();
    }

    private void OnDisable()
    {
        ClearAnimations();
    }
}
