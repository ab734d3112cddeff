// Stand-in for DOTween (DG.Tweening): a tween that moves a transform's position linearly from where it starts to a goal.
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        private readonly Transform _transform;
        private readonly Vector3 _from;
        private readonly Vector3 _to;

        internal Tweener(Transform transform, Vector3 to, float duration) : base(transform, duration)
        {
            _transform = transform;
            _from = transform.position;
            _to = to;
        }

        internal override bool IsTargetAlive()
        {
            return _transform != null;
        }

        protected override void Apply(float progress)
        {
            _transform.position = Vector3.Lerp(_from, _to, progress);
        }
    }
}
