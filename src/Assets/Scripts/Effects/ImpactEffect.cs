/*
 * Empty component with no fields or behaviour.
 */
using UnityEngine;

namespace Effects
{
    public class ImpactEffect : MonoBehaviour
    {
    }
}
