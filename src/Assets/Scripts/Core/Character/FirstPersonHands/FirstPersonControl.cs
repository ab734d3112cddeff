/*
 * First-person control. Each frame, unless the static IsLockMove is set, mouse axes turn the body
 * on yaw and the camera on clamped pitch, and movement axes move the transform directly at the
 * current move style's speed. When a look-at target is set, the body is then turned toward it on
 * the horizontal plane, even while movement is locked. IsMoving reports whether this frame
 * produced movement.
 */
using CustomInput;
using UnityEngine;

namespace Core.Character.FirstPersonHands
{
    public class FirstPersonControl : MonoBehaviour
    {
        public enum MoveStyle
        {
            Walk,
            Crouch,
            Run
        }

        /// <summary>
        /// The field is static, so it locks every instance at once.
        /// </summary>
        public static bool IsLockMove;

        [SerializeField] private Transform _camera;
        [SerializeField] private float _lookSpeed = 1f;
        [SerializeField] private float _walkSpeed = 3f;
        [SerializeField] private float _runSpeed = 6f;
        [SerializeField] private float _crouchSpeed = 1.5f;
        [SerializeField] private float _maxPitch = 80f;

        private MoveStyle _moveStyle = MoveStyle.Walk;
        private Transform _lookAtTarget;
        private float _pitch;
        private bool _isMoving;

        public MoveStyle CurrentMoveStyle => _moveStyle;

        public void SetMoveStyle(MoveStyle moveStyle)
        {
            _moveStyle = moveStyle;
        }

        public void SetLookAtTarget(Transform target)
        {
            _lookAtTarget = target;
        }

        public bool IsMoving()
        {
            return _isMoving;
        }

        private void Update()
        {
            // The flag is reset each frame and only Move sets it, so a locked or idle frame
            // reports false.
            _isMoving = false;

            if (IsLockMove == false)
            {
                Look();
                Move();
            }

            if (_lookAtTarget != null)
            {
                Vector3 point = _lookAtTarget.position;
                point.y = transform.position.y;
                if ((point - transform.position).sqrMagnitude > 0.0001f)
                {
                    transform.LookAt(point);
                }
            }
        }

        private void Look()
        {
            Vector3 angles = transform.eulerAngles;
            angles.y += GetAxis("Mouse X") * _lookSpeed;
            transform.eulerAngles = angles;

            if (_camera == null)
            {
                return;
            }

            // Subtracting makes upward mouse motion tilt the camera up. With _maxPitch 80, the
            // pitch stays between -80 and 80 degrees.
            _pitch = Mathf.Clamp(_pitch - GetAxis("Mouse Y") * _lookSpeed, -_maxPitch, _maxPitch);
            _camera.localRotation = Quaternion.Euler(new Vector3(_pitch, 0, 0));
        }

        private void Move()
        {
            Vector2 input = new Vector2(GetAxis("Horizontal"), GetAxis("Vertical"));
            float length = Mathf.Sqrt(input.x * input.x + input.y * input.y);
            if (length < 0.01f)
            {
                return;
            }

            // Input is normalized only above length 1, so diagonal input (1,1) moves at full speed
            // rather than about 1.41 times it, while partial input keeps its smaller magnitude.
            if (length > 1)
            {
                input /= length;
            }

            float speed = _moveStyle == MoveStyle.Run ? _runSpeed : _moveStyle == MoveStyle.Crouch ? _crouchSpeed : _walkSpeed;
            transform.position += (transform.forward * input.y + transform.right * input.x) * speed * Time.deltaTime;
            _isMoving = true;
        }

        private static float GetAxis(string axisName)
        {
            CustomAxis axis;
            // Unknown axis names read as 0.
            return CustomAxis.AllAxis.TryGetValue(axisName, out axis) ? axis.GetAxisValue() : 0;
        }
    }
}
