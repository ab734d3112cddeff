/*
 * Feeds movement input into the child Animator's vertical and horizontal parameters, but only
 * those the controller defines. It can also turn the object toward a look point on the horizontal
 * plane. The last look point is kept for other code through GetTargetPos.
 */
using UnityEngine;

namespace Core.Character
{
    public class CharacterMover : MonoBehaviour
    {
        private Animator _anim;
        private bool _containVert;
        private bool _containHor;
        private Vector3 _targetPos;

        private void Awake()
        {
            // The default target lies 10 units ahead and is returned until the first SetMoveInputs
            // call.
            _targetPos = transform.position + transform.forward * 10f;
            _anim = GetComponentInChildren<Animator>();
            if (_anim != null)
            {
                _containVert = AnimContainParam.ContainsParam(_anim, AnimatorHashes.Vert);
                _containHor = AnimContainParam.ContainsParam(_anim, AnimatorHashes.Hor);
            }
        }

        public void SetMoveInputs(Vector2 move, Vector3 lookPoint, bool isLook)
        {
            _targetPos = lookPoint;

            if (_containVert)
            {
                _anim.SetFloat(AnimatorHashes.Vert, Mathf.Clamp(move.y, -1, 1));
            }

            if (_containHor)
            {
                _anim.SetFloat(AnimatorHashes.Hor, Mathf.Clamp(move.x, -1, 1));
            }

            if (isLook == false)
            {
                return;
            }

            Vector3 flatPoint = lookPoint;
            flatPoint.y = transform.position.y;
            // Turning is skipped when the point is within 0.1 units horizontally, since a squared
            // distance of 0.01 equals 0.1 units.
            if ((flatPoint - transform.position).sqrMagnitude > 0.01f)
            {
                transform.LookAt(flatPoint);
            }
        }

        public Vector3 GetTargetPos()
        {
            return _targetPos;
        }
    }
}
