/*
 * Equipment slot kinds. EquipInfo creates one stack for each value.
 */
namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    public enum EquipType
    {
        weapon,
        fastslot,
        bag,
        head
    }
}
