/*
 * Makes a trader turn its head toward the player with IK and changes its idle animation as the
 * player comes and goes. OnAnimatorIK eases a look weight toward 1 inside the look distance and
 * toward 0 outside it. It fires Wave and clears HipHop when the player arrives, and sets HipHop
 * when the player leaves. The previous frame's result is kept to detect those changes.
 */
using UnityEngine;

namespace Core.Character.AI
{
    public class TraderAI : MonoBehaviour
    {
        private Transform _playerTrans = null;
        private Animator _anim;

        [SerializeField] private Vector3 _lookAtOffset = Vector3.up;
        [SerializeField] private float _lookAtDistance = 10 ;
        [SerializeField] private float _lookAtFOV = .5f ;
        /// <summary>
        /// Scales the per-frame lerp; at 5 and 60 fps the weight covers about 8% of the remaining
        /// gap each frame.
        /// </summary>
        [SerializeField] private float _lookAtSense = 5 ;

        float _lookAtWeight;
        
        /// <summary>
        /// Holds last frame's result so the triggers fire only on change.
        /// </summary>
        private bool _isPlayerNear;
        
        void Start()
        {
            _playerTrans = GameObject.FindGameObjectWithTag("Player").transform;
            _anim = GetComponent<Animator>();
        }

        private void OnAnimatorIK(int layerIndex)
        {
            float targetDistanceSqr = Vector3.SqrMagnitude(transform.position - _playerTrans.position);
            bool isPlayerNear = (targetDistanceSqr < _lookAtDistance * _lookAtDistance);
            _lookAtWeight = Mathf.Lerp(_lookAtWeight, isPlayerNear ? 1 : 0,  Time.deltaTime * _lookAtSense);
            
            if (isPlayerNear && _isPlayerNear == false)
            {
                _anim.SetTrigger("Wave");
                _anim.SetBool("HipHop",false);
            }

            if (isPlayerNear == false && _isPlayerNear)
            {
                _anim.SetBool("HipHop",true);
            }
            _isPlayerNear = isPlayerNear;
            // Arguments are overall, body, head, eyes and clamp weights, so the head turns more
            // than the body.
            _anim.SetLookAtWeight(_lookAtWeight, 0.25f, 0.5f, 0.75f, 1);
            _anim.SetLookAtPosition(_playerTrans.position + _lookAtOffset );

        }
    }
}
