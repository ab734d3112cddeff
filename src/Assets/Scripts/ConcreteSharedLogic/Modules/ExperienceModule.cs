/*
 * Adds up positive experience and derives the level by counting how many thresholds the total
 * reaches.
 */
namespace ConcreteSharedLogic.Modules
{
    public class ExperienceModule
    {
        private static readonly int[] LevelThresholds = { 0, 100, 250, 500, 1000, 2000, 4000 };

        private int _xp;

        public void AddXPByReason(int xp)
        {
            if (xp > 0)
            {
                _xp += xp;
            }
        }

        public int GetLvl()
        {
            var level = 0;
            // For example, 0 XP gives level 1, 260 XP passes 0, 100 and 250 for level 3, and 4000
            // or more gives the maximum of 7.
            while (level < LevelThresholds.Length && _xp >= LevelThresholds[level])
            {
                level++;
            }
            return level;
        }
    }
}
