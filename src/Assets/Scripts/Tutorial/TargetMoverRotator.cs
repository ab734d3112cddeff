/*
 * Bobs the object up and down and spins it about its up axis on every frame.
 */
using UnityEngine;

namespace Tutorial
{
    public class TargetMoverRotator : MonoBehaviour
    {
        #region Fields

        [SerializeField] private float _height = 0.2f;
        [SerializeField] private float _speed = 5f;
        [SerializeField] private float _heightSpeed = 5f;

        #endregion

        private void Update()
        {
            // y is a vertical speed scaled by deltaTime, so the bob amplitude is _height /
            // _heightSpeed. With the defaults that is 0.2 / 5 = 0.04 units each side of the
            // center.
            float y = Mathf.Sin(Time.time * _heightSpeed) * _height;
            transform.position += Vector3.up * y * Time.deltaTime;
            transform.rotation *= Quaternion.Euler(Vector3.up * Time.deltaTime * _speed);
        }
    }
}
