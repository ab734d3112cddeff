// Stand-in for DOTween (DG.Tweening): the hidden runner behaviour that advances all tweens in the player loop.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
