// Stand-in for DOTween (DG.Tweening): a running tween on a target, advanced by the DOTween runner, that calls OnComplete when it ends.
namespace DG.Tweening
{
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
}
