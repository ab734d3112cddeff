/*
 * Component holding one public float, DamageOfMob, with no behaviour of its own.
 */
using UnityEngine;

namespace Core.Environments
{
    public class AggroIslandMob : MonoBehaviour
    {
        public float DamageOfMob;
    }
}
