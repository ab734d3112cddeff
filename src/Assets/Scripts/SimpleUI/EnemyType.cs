/*
 * Enemy behaviour kinds passed to DamageShower.Notify.
 */
namespace SimpleUI
{
    public enum EnemyType
    {
        Aggressive,
        Defensive
    }
}
