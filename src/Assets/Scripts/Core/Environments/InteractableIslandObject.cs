/*
 * Counts remaining chops down from a serialized 3. Successive Chop calls return 2, 1, 0, and after
 * that keep returning 0.
 */
using UnityEngine;

namespace Core.Environments
{
    public class InteractableIslandObject : MonoBehaviour
    {
        [SerializeField] private int _chopCount = 3;

        public int GetRemainingChopCount()
        {
            return _chopCount;
        }

        public int Chop()
        {
            if (_chopCount > 0)
            {
                _chopCount--;
            }

            return _chopCount;
        }
    }
}
