/*
 * Writes name, health over max health, and damage to the Unity console, such as "Rat: 40/100
 * (-10)".
 */
using UnityEngine;

namespace SimpleUI
{
    public static class DamageShower
    {
        public static void Notify(string name, float health, float maxHealth, float damage, EnemyType type)
        {
            Debug.Log(name + ": " + health + "/" + maxHealth + " (-" + damage + ")");
        }
    }
}
