// Stand-in for DOTween (DG.Tweening): transform tweens run in the player loop.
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

    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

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

    public abstract class Tween
    {
        private readonly float _duration;
        private float _elapsed;
        private TweenCallback _onComplete;

        protected Tween(object target, float duration)
        {
            this.target = target;
            _duration = duration;
        }

        public object target { get; private set; }

        public Tween OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }

        internal abstract bool IsTargetAlive();

        protected abstract void Apply(float progress);

        internal bool Advance(float deltaTime)
        {
            _elapsed += deltaTime;
            var progress = _duration > 0f ? System.Math.Min(1f, _elapsed / _duration) : 1f;
            Apply(progress);
            return progress >= 1f;
        }

        internal void Complete()
        {
            _onComplete?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        private readonly Transform _transform;
        private readonly Vector3 _from;
        private readonly Vector3 _to;

        internal Tweener(Transform transform, Vector3 to, float duration) : base(transform, duration)
        {
            _transform = transform;
            // The start position is read when DOMove is called, whereas real DOTween reads it when
            // the tween starts on a later update.
            _from = transform.position;
            _to = to;
        }

        internal override bool IsTargetAlive()
        {
            return _transform != null;
        }

        protected override void Apply(float progress)
        {
            // Moves linearly, whereas real DOTween applies its default ease, OutQuad, unless
            // another ease is set.
            _transform.position = Vector3.Lerp(_from, _to, progress);
        }
    }

    public delegate void TweenCallback();
}
