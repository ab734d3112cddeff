/*
 * Declares a serializable flee state type with no members and no state base class.
 */
using FSM;
using UnityEngine;

namespace Core.Character.AI
{
    [System.Serializable]
    public class FleeState
    {
        
    }
}
