// Stand-in for DOTween (DG.Tweening): holds the running tweens and the "[DOTween]" runner object that advances them each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _runner;

        public static int Kill(object target)
        {
            return _tweens.RemoveAll(tween => tween.target == target);
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (_runner == null)
            {
                _tweens.Clear();
                _runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            _tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (!_tweens.Contains(tween))
                {
                    continue;
                }
                if (!tween.IsTargetAlive())
                {
                    _tweens.Remove(tween);
                    continue;
                }
                if (tween.Advance(deltaTime))
                {
                    _tweens.Remove(tween);
                    tween.Complete();
                }
            }
        }
    }
}
