/*
 * Empty component with no fields or methods.
 */
using UnityEngine;

namespace Core.Weapons
{
    public class WeaponChanger : MonoBehaviour
    {
    }
}
