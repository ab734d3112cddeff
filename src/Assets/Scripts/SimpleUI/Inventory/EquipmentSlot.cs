/*
 * Shows one equipment slot of the player doll: Refresh reads the equipped stack for the slot's
 * EquipType from EquipmentModule, looks up its GameItem definition and fills the icon, the
 * localized name and the touch handler. Drops are accepted only from non-empty InventoryElement
 * senders, and the transfer itself is handed back to that element with this slot as the argument.
 * The slot does not listen for changes on its own; InventoryView calls Refresh when the equipment
 * changes and sets the highlight.
 */
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;
using UnityEngine.UI;

namespace SimpleUI.Inventory
{
    public class EquipmentSlot : MonoBehaviour, IGameItemReciever
    {
        [SerializeField] private EquipType _equipType;
        [SerializeField] private Image _icon;
        [SerializeField] private Text _name;
        [SerializeField] private Image _highlight;
        [SerializeField] private UIGameItemTouchHandler _touchHandler;

        public EquipType GetEquipTypeOfSlot()
        {
            return _equipType;
        }

        public bool CanRecieve(IGameItemReciever sender)
        {
            var element = sender as InventoryElement;
            if (element == null || element.IsEmpty)
            {
                return false;
            }
            // A fastslot takes any item type, while every other slot needs an exact match: a slot
            // typed X accepts only items whose EquipType is X.
            return _equipType == EquipType.fastslot || element.Item.EquipType == _equipType;
        }

        public void RecieveGameItem(IGameItemReciever sender)
        {
            (sender as InventoryElement)?.RecieveGameItem(this);
        }

        public void Refresh()
        {
            var stack = UnitySharedLogic.Instance.SharedLogic.Get<EquipmentModule>().GetInfo().GetEquip(_equipType);
            var item = stack.IsEmpty() ? null : Definitions.Get<GameItem>(stack.ItemId);
            _icon.enabled = item != null;
            _icon.sprite = item == null ? null : item.LoadIcon();
            _name.text = item == null ? string.Empty : GameLocalization.Localize(item.NameKey);
            _touchHandler.ConfigureSlot(this, item);
        }

        public void SetHighlight(bool value)
        {
            _highlight.enabled = value;
        }
    }
}
