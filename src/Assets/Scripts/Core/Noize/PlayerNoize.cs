/*
 * While the player moves without crouching, each frame calls Listen on every noizable within the
 * smaller of two distances: the run or walk distance, and the noizable's own hearing distance.
 */
using Core.Character.FirstPersonHands;
using UnityEngine;

namespace Core.Noize
{
    [RequireComponent(typeof(FirstPersonControl))]
    public class PlayerNoize : MonoBehaviour
    {
        [SerializeField] private float _walkDistance = 8f;
        [SerializeField] private float _runDistance = 15f;

        private FirstPersonControl _control;

        private void Awake()
        {
            _control = GetComponent<FirstPersonControl>();
        }

        private void Update()
        {
            if (_control.IsMoving() == false ||
                _control.CurrentMoveStyle == FirstPersonControl.MoveStyle.Crouch)
            {
                return;
            }

            float distance = _control.CurrentMoveStyle == FirstPersonControl.MoveStyle.Run ? _runDistance : _walkDistance;
            // Loops over a snapshot, so changes to the list during Listen don't break the
            // iteration.
            foreach (var noizable in AbstractNoizable.Noizables.ToArray())
            {
                float hearDistance = System.Math.Min(distance, noizable.GetHearDistance());
                // Squared distances avoid a square root. With run distance 15 and hearing distance
                // 10, a noizable 12 away gives 144 > 100 and is skipped.
                if ((noizable.transform.position - transform.position).sqrMagnitude <= hearDistance * hearDistance)
                {
                    noizable.Listen();
                }
            }
        }
    }
}
