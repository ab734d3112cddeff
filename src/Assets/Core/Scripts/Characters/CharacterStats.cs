/*
 * A component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace Core.Character
{
    public class CharacterStats : MonoBehaviour
    {
    }
}
