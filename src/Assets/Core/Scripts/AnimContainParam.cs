using UnityEngine;

namespace Core.Character
{
    public class AnimContainParam
    {
        public static bool ContainsParam(Animator anim, int paramID)
        {
            AnimatorControllerParameter[] arr = anim.parameters;

            foreach (AnimatorControllerParameter item in arr)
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
