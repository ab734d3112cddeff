/*
 * Drives the inventory screen in two modes: the player inventory beside the equipment doll, or the
 * player inventory beside another storage. Open builds ModuleInventoryStorage adapters over
 * StoragesModule, hands them to the element controllers and subscribes the equipment slots to
 * EquipmentModule changes. OnDisable, which Close triggers, detaches the adapters and drops that
 * subscription again. A double-click moves an item between the two storages or onto the doll, and
 * take-all empties the other storage into the player's. CurrentContext and _otherStorageId, both
 * set by Open, decide which of these paths run.
 */
using System.Linq;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;
using UnityEngine.UI;

namespace SimpleUI.Inventory
{
    public class InventoryView : MonoBehaviour
    {
        [SerializeField] private InventoryElementsController _playerElements;
        [SerializeField] private InventoryElementsController _otherElements;
        [SerializeField] private int _playerLockedSize = -1;
        [SerializeField] private GameObject _playerDoll;
        [SerializeField] private GameObject _otherStorage;
        [SerializeField] private EquipmentSlot[] _equipmentSlots;
        [SerializeField] private Button _takeAllButton;
        [SerializeField] private Button _closeButton;
        [SerializeField] private GameObject _equipAnim;
        [SerializeField] private Transform _proxyTransform;

        private ModuleInventoryStorage _playerStorageAdapter;
        private ModuleInventoryStorage _otherStorageAdapter;
        /// <summary>
        /// Holds -1 whenever no other storage is shown; Open overwrites it on every call.
        /// </summary>
        private int _otherStorageId = -1;


        public InventoryViewContext CurrentContext { get; private set; }

        private void Awake()
        {
            // Listeners are added once in Awake, so reopening the view does not stack them.
            _takeAllButton.onClick.AddListener(TakeAll);
            _closeButton.onClick.AddListener(Close);
        }

        public void ShowWtihPlayerDoll()
        {
            Open(InventoryViewContext.PlayerDoll, -1);
        }

        public void ShowWithStorage(int otherStorageId)
        {
            Open(InventoryViewContext.Storage, otherStorageId);
        }

        public int GetOtherInventoryIndex()
        {
            return CurrentContext == InventoryViewContext.Storage ? _otherStorageId : -1;
        }

        public RectTransform GetTakeAllBtnRect()
        {
            return _takeAllButton.GetComponent<RectTransform>();
        }

        public RectTransform GetCloseBtnRect()
        {
            return _closeButton.GetComponent<RectTransform>();
        }

        public void PlayEquipingAnim()
        {
            _equipAnim.SetActive(true);
        }

        public void StopPlayingEquipingAnim()
        {
            _equipAnim.SetActive(false);
        }

        public void DeselectAll(bool force)
        {
            _playerElements.DeselectAllAtThis();
            // The other controller is initialized only in the Storage context, because in
            // PlayerDoll mode Open has cleared it.
            if (CurrentContext == InventoryViewContext.Storage)
            {
                _otherElements.DeselectAllAtThis();
            }
            foreach (var slot in _equipmentSlots)
            {
                slot.SetHighlight(false);
            }
        }

        public void SetSelected(IGameItemReciever reciever)
        {
            // Only inventory elements can be selected; equipment slots show their state through
            // the highlight instead.
            var element = reciever as InventoryElement;
            if (element != null)
            {
                element.SetSelected(true);
            }
        }

        public void ColoriseRecievers(IGameItemReciever sender)
        {
            foreach (var slot in _equipmentSlots)
            {
                // EquipmentSlot.CanRecieve rejects anything but a non-empty InventoryElement, so a
                // drag that starts from an equipment slot turns every highlight off.
                slot.SetHighlight(slot.CanRecieve(sender));
            }
        }

        public void ProccedDoubleClick(IGameItemReciever sender, GameItem item)
        {
            var element = sender as InventoryElement;
            if (element == null || item == null)
            {
                return;
            }
            if (CurrentContext == InventoryViewContext.Storage)
            {
                var storages = UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>();
                // An item goes to the opposite side: from the other storage into the player
                // inventory, and from anywhere else into the other storage.
                var target = element.StorageIndex == _otherStorageId ? StoragesModule.PlayerInventoryId : _otherStorageId;
                var stacks = storages.GetStacks(target);
                // The first empty stack wins: target stacks [full, empty, empty] give Swap(source,
                // target, sourceIndex, 1). If there is no empty stack, the loop ends and nothing
                // moves.
                for (var i = 0; i < stacks.Count; i++)
                {
                    if (stacks[i].IsEmpty())
                    {
                        storages.Swap(element.StorageIndex, target, element.IndexOfStack, i);
                        return;
                    }
                }
                return;
            }
            foreach (var slot in _equipmentSlots)
            {
                // The type must match exactly, so a fastslot slot is picked only for items whose
                // EquipType is fastslot, even though a drag could place other items there.
                if (slot.GetEquipTypeOfSlot() == item.EquipType && slot.CanRecieve(sender))
                {
                    slot.RecieveGameItem(sender);
                    return;
                }
            }
        }

        private void Open(InventoryViewContext context, int otherStorageId)
        {
            gameObject.SetActive(true);
            // The old adapters are detached before new ones are built, so a reopened view stops
            // listening to the previous storages.
            Detach();
            CurrentContext = context;
            _otherStorageId = otherStorageId;
            _playerDoll.SetActive(context == InventoryViewContext.PlayerDoll);
            _otherStorage.SetActive(context == InventoryViewContext.Storage);
            var storages = UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>();
            // Each Open makes a fresh player adapter; the other adapter is made only in the
            // Storage context and stays null otherwise.
            _playerStorageAdapter = new ModuleInventoryStorage(storages, StoragesModule.PlayerInventoryId);
            _playerElements.Init(_playerStorageAdapter, _proxyTransform, this, _playerLockedSize);
            if (context == InventoryViewContext.Storage)
            {
                _otherStorageAdapter = new ModuleInventoryStorage(storages, otherStorageId);
                _otherElements.Init(_otherStorageAdapter, _proxyTransform, this);
            }
            else
            {
                _otherElements.Clear();
            }
            var equipment = UnitySharedLogic.Instance.SharedLogic.Get<EquipmentModule>();
            // Removing the handler before adding it keeps a single subscription when Open runs
            // again while the view is already open.
            equipment.OnEquipChanged -= RefreshSlots;
            equipment.OnEquipChanged += RefreshSlots;
            // Refresh once now, because the event reports only later changes.
            RefreshSlots();
        }

        private void RefreshSlots()
        {
            foreach (var slot in _equipmentSlots)
            {
                slot.Refresh();
            }
        }

        private void TakeAll()
        {
            var storages = UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>();
            // The animation targets are captured before MoveAll, while the stacks still hold their
            // items. Distinct is needed because ToDictionary throws on a repeated key, for example
            // two stacks of the same item.
            _otherElements.MoveItemImageTo(storages.GetStacks(_otherStorageId).Where(s => !s.IsEmpty()).Select(s => s.ItemId).Distinct().ToDictionary(id => id, id => _playerElements.transform.position));
            storages.MoveAll(_otherStorageId, StoragesModule.PlayerInventoryId);
        }

        private void Close()
        {
            // Deactivating the object runs OnDisable, which does the detaching.
            gameObject.SetActive(false);
        }

        private void Detach()
        {
            if (_playerStorageAdapter != null)
            {
                _playerStorageAdapter.Detach();
                _playerStorageAdapter = null;
            }
            if (_otherStorageAdapter != null)
            {
                _otherStorageAdapter.Detach();
                _otherStorageAdapter = null;
            }
        }

        private void OnDisable()
        {
            Detach();
            var logic = UnitySharedLogic.Instance;
            // If UnitySharedLogic or its SharedLogic is null, the unsubscribe is skipped rather
            // than throwing.
            if (logic != null && logic.SharedLogic != null)
            {
                logic.SharedLogic.Get<EquipmentModule>().OnEquipChanged -= RefreshSlots;
            }
        }
    }
}
