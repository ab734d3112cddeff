/*
 * Destroys a tree by adding a Terminator, so it dissolves over TerminateSpeed seconds and then
 * goes away.
 */
using UnityEngine;

namespace Core.Environments
{
    public class TreeBreaker : MonoBehaviour, IDestoryable
    {
        public float TerminateSpeed = 0.75f;

        public void DestroyThis()
        {
            gameObject.AddComponent<Terminator>().Setup(TerminateSpeed);
        }
    }
}
