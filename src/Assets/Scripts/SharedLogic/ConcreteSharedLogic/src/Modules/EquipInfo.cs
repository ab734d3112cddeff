/*
 * Equipment slots keyed by EquipType. The constructor creates one empty GameItemsStack for each
 * enum value, so GetEquip finds every defined type and returns the live stack, not a copy.
 */
using System;
using System.Collections.Generic;
using SharedLogic.ConcreteSharedLogic.Items;

namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    public class EquipInfo
    {
        private readonly Dictionary<EquipType, GameItemsStack> _slots = new Dictionary<EquipType, GameItemsStack>();

        public EquipInfo()
        {
            foreach (EquipType type in Enum.GetValues(typeof(EquipType)))
            {
                _slots[type] = new GameItemsStack();
            }
        }

        public GameItemsStack GetEquip(EquipType type)
        {
            return _slots[type];
        }
    }
}
