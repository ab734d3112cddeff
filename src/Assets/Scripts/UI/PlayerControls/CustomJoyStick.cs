/*
 * Keeps an integer type in a serialized field that SetNewType overwrites.
 */
using UnityEngine;

namespace UI.PlayerControls
{
    public class CustomJoyStick : MonoBehaviour
    {
        [SerializeField] private int _type;

        public void SetNewType(int type)
        {
            _type = type;
        }
    }
}
