/*
 * On each call, places the main camera at a character's head. The position is the head plus an
 * offset in the head's local axes. The rotation is the head's rotation with roll removed, then
 * multiplied by the animator's rotation change for the frame.
 */
using System;
using UnityEngine;

namespace Core.Character
{
    [Serializable]
    public class FPCamera
    {
        [SerializeField] private Vector3 _camOffset;
        [SerializeField] private LayerMask _camLayers;

        private Transform _originTrans;
        private Transform _camTrans;
        private Camera _mainCam;
        private Animator _anim;
        private Vector3 _oldPos = Vector3.zero;

        public void Init(Transform originTrans, Transform camTrans)
        {
            _originTrans = originTrans;
            _camTrans = camTrans;
            _mainCam = Camera.main;
            _anim = _originTrans.GetComponentInParent<Animator>();
        }

        public void PosChange()
        {
            if (_oldPos == Vector3.zero)
            {
                _oldPos = _camTrans.position;
            }

            // The culling mask is reapplied on every call, which overrides changes made elsewhere.
            _mainCam.cullingMask = _camLayers;
            _camTrans.rotation = _originTrans.rotation;
            Vector3 rot = _camTrans.eulerAngles;
            // Zeroing z drops the head's roll so the view stays level.
            rot.z = 0;
            _camTrans.rotation = Quaternion.Euler(rot) * _anim.deltaRotation;
            _camTrans.position = _originTrans.position +
                _originTrans.TransformDirection(_camOffset);
            _oldPos = _camTrans.position;
        }
    }
}
