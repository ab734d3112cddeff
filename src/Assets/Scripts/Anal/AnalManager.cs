// Stand-in for the analytics service (DevToDev): it is not rebuilt; a mob's death is only logged.
using UnityEngine;

namespace Anal
{
    public static class AnalManager
    {
        public static void MobDie(int lvl, string scene, string mobId)
        {
            Debug.Log("AnalManager stand-in: MobDie lvl " + lvl + ", scene " + scene + ", mob " + mobId);
        }
    }
}
