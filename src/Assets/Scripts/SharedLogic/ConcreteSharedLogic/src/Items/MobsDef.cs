/*
 * Mob definition data with stats, speed factors and slot count. It implements the empty
 * IIslandSpawnable marker and returns its NameKey through GetNameKey.
 */
namespace SharedLogic.ConcreteSharedLogic.src.Items
{
    public class MobsDef : IIslandSpawnable
    {
        public string Id { get; set; }
        public string NameKey { get; set; }
        public float HP { get; set; }
        public float DMG { get; set; }
        public int exp { get; set; }
        public int Slots { get; set; }
        public float WalkSpeedKoeff { get; set; }
        public float MoveSpeedKoeff { get; set; }
        public float AttackSpd { get; set; }

        public string GetNameKey()
        {
            return NameKey;
        }
    }
}
