/*
 * Reports whether an animator controller defines a parameter with the given name hash by scanning
 * its parameters in order, and returns false when none matches.
 */
using UnityEngine;

namespace Core.Character
{
    public class AnimContainParam
    {
        public static bool ContainsParam(Animator anim, int paramID)
        {
            foreach (AnimatorControllerParameter item in anim.parameters)
            {
                if (item.nameHash == paramID)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
