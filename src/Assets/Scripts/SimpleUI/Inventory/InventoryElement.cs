/*
 * Shows one storage stack in the inventory grid and acts as a drag-and-drop target for items
 * dragged from other slots, equipment slots and fabrique slots. SetStorage binds the stack, its
 * storage and its index, and decides from the stack's item id whether the slot shows the filled or
 * the empty state. For filled slots it loads the icon, count and a colour-coded durability bar.
 * CanRecieve decides whether a drop is accepted. RecieveGameItem then applies the drop through the
 * storage or the shared-logic modules, which change the data that the grid later redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

using SimpleUI.Inventory.Fabriques;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;

namespace SimpleUI.Inventory
{
    public class InventoryElement : MonoBehaviour, IGameItemReciever, IStoragableSlot
    {
        [SerializeField] public Image _icon;
        [SerializeField] private Text _count;
        [SerializeField] private Image _durabilityImage;
        [SerializeField] private Image _setSelectedImage;
        [SerializeField] private GameObject _durabilityGo;
        [SerializeField] private GameObject _activeState;
        [SerializeField] private GameObject _inActiveState;
        [SerializeField] private UIGameItemTouchHandler _touchHandler;
        private Image _stateImage;

        public SharedLogic.ConcreteSharedLogic.Items.GameItemsStack StorageStack { get; private set; }
        public int StorageIndex => Storage.StorageId;
        public int IndexOfStack { get; private set; }
        public IInventoryStorage Storage { get; private set; }
        public GameItem Item { get; private set; }

        private bool _isDurable;
        private int _countOfItem;

        /// <summary>
        /// An empty slot is recognised by a null ItemId. In that case the icon, count and
        /// durability are left as they were and only the empty state is shown.
        /// </summary>
        public void SetStorage(SharedLogic.ConcreteSharedLogic.Items.GameItemsStack stack, int index, IInventoryStorage storage)
        {
            StorageStack = stack;
            Storage = storage;
            IndexOfStack = index;
            if (stack.ItemId != null)
            {
                _inActiveState.SetActive(false);
                _activeState.SetActive(true);
                _stateImage = _activeState.GetComponent<Image>();
                Item = Definitions.Get<GameItem>(stack.ItemId);
                _icon.sprite = Item.LoadIcon();
                SetCount(stack.Count);
                _isDurable = Item is IDurabityble;
                if (_isDurable)
                {
                    _durabilityGo.SetActive(true);
                    // The fill ratio of remaining to maximum durability picks the colour: above
                    // 0.5 is green, 0.25 to 0.5 is yellow, and below 0.25 is red. For example, a
                    // ratio of 0.3 gives a yellow bar at 30% fill.
                    var perc = stack.Durability / (Item as IDurabityble).GetDurability();
                    Color c;
                    if (perc > 0.5f)
                    {
                        c = RaftColors.Green;
                    }
                    else if (perc >= 0.25f)
                    {
                        c = RaftColors.Yellow;
                    }
                    else
                    {
                        c = RaftColors.Red;
                    }
                    _durabilityImage.color = c;
                    _durabilityImage.fillAmount = perc;
                }
                else
                {
                    _durabilityGo.SetActive(false);
                }
                IsEmpty = false;
            }
            else
            {
                _inActiveState.SetActive(true);
                _activeState.SetActive(false);
                _stateImage = null;
                IsEmpty = true;
            }
        }

        public bool IsEmpty { get; private set; }

        /// <summary>
        /// Unlike SetStorage, this also clears the touch handler's event subscriptions.
        /// </summary>
        public void SetEmpty()
        {
            _inActiveState.SetActive(true);
            _activeState.SetActive(false);
            _stateImage = null;
            ClearEvents();
            IsEmpty = true;
        }

        private SharedLogic.ConcreteSharedLogic.Items.GameItemsStack GetStack()
        {
            return StorageStack;
        }

        public SharedLogic.ConcreteSharedLogic.Items.GameItemsStack GetStorageStack()
        {
            return StorageStack;
        }

        public void SetCount(int count)
        {
            _countOfItem = count;
            // The label is left blank only for a single item that cannot stack; a count of 1 for
            // an item with a stack size of 20 still shows "1".
            if (count == 1 && Item != null && Item.StackSize == 1)
            {
                _count.text = string.Empty;
            }
            else
            {
                _count.text = IntToStringCacher.GetString(count);
            }
        }
        public void SetImage(Sprite sprite)
        {
            _icon.sprite = sprite;
        }

        public bool CanRecieve(IGameItemReciever sender)
        {
            // Drops from another inventory slot are accepted and handled as a swap.
            var element = sender as InventoryElement;
            if (element != null)
            {
                return true;
            }
            var slot = sender as EquipmentSlot;
            if (slot != null)
            {
                // An equipment slot's item can go into an empty stack. Otherwise the equipment
                // slot is asked whether it accepts this slot's item in return, since the two will
                // swap.
                if (StorageStack.IsEmpty())
                {
                    return true;
                }
                return sender.CanRecieve(this);
            }
            var fabriqueSlot = sender as FabriqueSlot;
            if (fabriqueSlot != null)
            {
                // Fabrique items are accepted into an empty stack or onto a stack of the same
                // item.
                if (StorageStack.IsEmpty() || StorageStack.ItemId == fabriqueSlot.ItemId)
                {
                    return true;
                }
            }
            return false;
        }

        public void RecieveGameItem(IGameItemReciever sender)
        {
            var element = sender as InventoryElement;
            if (element != null)
            {
                // Dropping a slot onto itself does nothing.
                if (element == this)
                    return;
                Storage.Swap(element.Storage, element.IndexOfStack, Storage, IndexOfStack);
                return;
            }
            var equip = sender as EquipmentSlot;
            if (equip != null)
            {
                // The equipment slot's type chooses the module call. Weapon and fast-slot each
                // have their own call, bag has its own check, and every other type is treated as
                // armor.
                switch (equip.GetEquipTypeOfSlot())
                {
                    case SharedLogic.ConcreteSharedLogic.src.Modules.EquipType.weapon:
                        UnitySharedLogic.Instance.SharedLogic.Get<EquipmentModule>().EquipWeapon(Storage.StorageId, IndexOfStack);
                        break;
                    case SharedLogic.ConcreteSharedLogic.src.Modules.EquipType.fastslot:
                        UnitySharedLogic.Instance.SharedLogic.Get<EquipmentModule>().SwapFastUsageSlot(Storage.StorageId, IndexOfStack);
                        break;
                    case SharedLogic.ConcreteSharedLogic.src.Modules.EquipType.bag:
                        var bagElements = UnitySharedLogic.Instance.SharedLogic.Get<ConcreteSharedLogic.src.Modules.PlayerInventoryModule>().GetBagElements();
                        var isBagEmpty = true;
                        // Unequipping the bag goes ahead only when every element of the bag is
                        // empty; otherwise nothing happens.
                        for (var i = 0; i < bagElements.Count; i++)
                        {
                            if (!bagElements[i].IsEmpty())
                            {
                                isBagEmpty = false;
                                break;
                            }
                        }
                        if (!isBagEmpty)
                        {
                            break;
                        }
                        UnitySharedLogic.Instance.SharedLogic.Get<EquipmentModule>().EquipBag(Storage.StorageId, IndexOfStack);
                        break;
                    default:
                        UnitySharedLogic.Instance.SharedLogic.Get<EquipmentModule>().EquipArmor(Storage.StorageId, IndexOfStack, equip.GetEquipTypeOfSlot());
                        break;
                }
            }
            var fabriqueSlot = sender as FabriqueSlot;
            if (fabriqueSlot != null)
            {
                // Fabrique drops are swapped through the storages module, using both storage ids
                // and both stack indices.
                UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>().Swap(fabriqueSlot.StorageIndex, StorageIndex, fabriqueSlot.IndexOfStack, IndexOfStack);
            }
        }

        public void SetSelected(bool value)
        {
            _setSelectedImage.enabled = value;
        }

        public void HideForDrag(bool val)
        {
            // Only durable items have a durability bar to hide while dragging.
            if (!_isDurable)
            {
                return;
            }
            _durabilityGo.SetActive(!val);
        }


        public UIGameItemTouchHandler GetTouchHandler()
        {
            return _touchHandler;
        }

        public GameItem GetCurrentItem()
        {
            // Reads the item from the touch handler rather than from the Item property set in
            // SetStorage.
            return GetTouchHandler().Item;
        }

        public void ClearEvents()
        {
            _touchHandler.ClearEvents();
        }

        public int GetCount()
        {
            return _countOfItem;
        }

        private void PlayGUISound()
        {
            MasterAudio.PlaySound("GUI (1)");
        }
    }
    /// <summary>
    /// Shared colours used for the durability bar bands.
    /// </summary>
    public class RaftColors
    {
        public static Color Green = new Color(0.109375f, 0.73828125f, 0.5234375f);
        public static Color Yellow = new Color(0.76171875f, 0.55859375f, 0.0703125f);
        public static Color Red = new Color(0.6171875f, 0.04296875f, 0.05859375f);
        public static Color White = Color.white;
    }
}
