/*
 * Empty component with no fields or methods.
 */
using UnityEngine;

namespace Core.Quayside
{
    public class ShopManagerUI : MonoBehaviour
    {
    }
}
