/*
 * Holds a character's current movement style, Walk by default, which is changed through
 * SetMoveStyle.
 */
using UnityEngine;

namespace Core.Character
{
    public class MoveStyleManager : MonoBehaviour
    {
        [SerializeField] private MoveStyle _moveStyle = MoveStyle.Walk;

        public void SetMoveStyle(MoveStyle moveStyle)
        {
            _moveStyle = moveStyle;
        }
    }
}
