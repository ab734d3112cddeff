/*
 * Abstract base for mobs. Subclasses report an ID, health, human, damage and aggression flags, and
 * a ranged aim point. The protected static list is shared by all subclasses.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Core.Environments
{
    public abstract class AbstractMob : MonoBehaviour
    {
        protected static List<AbstractMob> AbstractMobs = new List<AbstractMob>();

        public abstract string GetMobID();

        public abstract float GetHealth();

        public abstract bool IsHuman();

        public abstract bool CanBeDamaged();

        public abstract Transform GetRangedAimPoint();

        public abstract bool IsAgressive();
    }
}
