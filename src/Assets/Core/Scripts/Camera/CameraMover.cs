/*
 * In Start, binds a first-person camera to the humanoid head bone of this object's Animator and to
 * the main camera, then repositions it every Update through FPCamera.PosChange, which needs Init
 * to have run first.
 */
using UnityEngine;
using Core.Character.InputSpace;
using ConcreteSharedLogic;
using ConcreteSharedLogic.src;

namespace Core.Character
{
    [RequireComponent(typeof(Animator))]
    public class CameraMover : MonoBehaviour
    {
        [SerializeField] private FPCamera _firstPersonCamera;

        private void Start()
        {
            var anim = GetComponent<Animator>();
            var originTrans = anim.GetBoneTransform(HumanBodyBones.Head);
            var camTrans = Camera.main.transform;

            _firstPersonCamera.Init(originTrans, camTrans);
        }

        private void Update()
        {
            _firstPersonCamera.PosChange();
        }
    }
}
