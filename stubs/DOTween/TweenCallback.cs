// Stand-in for DOTween (DG.Tweening): a callback without arguments.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
