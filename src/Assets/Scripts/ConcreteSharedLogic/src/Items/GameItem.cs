/*
 * Item definition data from the items section, with an optional equip slot and a damage value. Its
 * icon is loaded from Resources/Icons by the item's Id.
 */
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;

namespace ConcreteSharedLogic.src.Items
{
    public class GameItem
    {
        public string Id { get; set; }
        public string NameKey { get; set; }
        public int StackSize { get; set; }
        public EquipType? EquipType { get; set; }
        public float Damage { get; set; }

        public Sprite LoadIcon()
        {
            return Resources.Load<Sprite>("Icons/" + Id);
        }
    }
}
