// Stand-in for DOTween (DG.Tweening): the transform shortcuts DOMove and DOKill.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, endValue, duration));
        }

        public static int DOKill(this Transform target)
        {
            return DOTween.Kill(target);
        }
    }
}
