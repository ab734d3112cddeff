/*
 * Wraps Unity's legacy input axes by name. The constructor is private, so the four instances in
 * the static AllAxis table are the only ones that exist, and each reads Input.GetAxis on demand.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CustomInput
{
    public class CustomAxis
    {
        public static Dictionary<string, CustomAxis> AllAxis = new Dictionary<string, CustomAxis>
        {
            { "Mouse X", new CustomAxis("Mouse X") },
            { "Mouse Y", new CustomAxis("Mouse Y") },
            { "Vertical", new CustomAxis("Vertical") },
            { "Horizontal", new CustomAxis("Horizontal") }
        };

        private readonly string _name;

        private CustomAxis(string name)
        {
            _name = name;
        }

        public float GetAxisValue()
        {
            return Input.GetAxis(_name);
        }
    }
}
