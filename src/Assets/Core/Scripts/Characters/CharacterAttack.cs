/*
 * Wraps an animator for attack, use, hit and hand IK control. The constructor checks once which
 * optional parameters the controller has. Using and SetHand skip work when those parameters are
 * missing, while Attacking and Impacting always set their parameters.
 */
using System;
using UnityEngine;

namespace Core.Character
{
    [Serializable]
    public class CharacterAttack
    {
        private Animator _anim;

        private bool _containIsUse;
        private bool _containUseID;
        private bool _containRHWeight;
        private bool _containLHWeight;

        public CharacterAttack(Animator anim)
        {
            _anim = anim;
            // The check happens only here, so a controller swapped in later is not checked again.
            _containIsUse = AnimContainParam.ContainsParam(_anim, AnimatorHashes.IsUse);
            _containUseID = AnimContainParam.ContainsParam(_anim, AnimatorHashes.UseID);
            _containRHWeight = AnimContainParam.ContainsParam(_anim, AnimatorHashes.RHWeight);
            _containLHWeight = AnimContainParam.ContainsParam(_anim, AnimatorHashes.LHWeight);
        }

        public void Attacking(bool isAttack, float attackID)
        {
            _anim.SetBool(AnimatorHashes.isAttack, isAttack);
            _anim.SetFloat(AnimatorHashes.AttackID, attackID);
        }

        public void Using(bool isUse, int useID)
        {
            if (_containIsUse)
            {
                _anim.SetBool(AnimatorHashes.IsUse, isUse);
            }

            if (_containUseID)
            {
                _anim.SetInteger(AnimatorHashes.UseID, useID);
            }
        }

        public void Impacting()
        {
            _anim.SetTrigger(AnimatorHashes.Impact);
        }

        /// <summary>
        /// These IK setters are meant to be called from the animator's IK pass (OnAnimatorIK), and
        /// the method needs both the RHWeight and LHWeight parameters even when only one hand is
        /// driven.
        /// </summary>
        public void SetHand(Vector3 handPos, Vector3 handRot, Vector3 handHipPos, float handWeight, bool isRightHand)
        {
            if (_containRHWeight == false)
            {
                return;
            }

            if (_containLHWeight == false)
            {
                return;
            }

            // The controller's weight parameter fades IK out: an RHWeight of 0.25 with a
            // handWeight of 0.8 gives 0.6, and an RHWeight of 1 turns IK off for that hand.
            float weight = (1 - _anim.GetFloat(AnimatorHashes.RHWeight)) * handWeight;
            AvatarIKGoal handIKGoal = AvatarIKGoal.RightHand;
            AvatarIKHint handIKHint = AvatarIKHint.RightElbow;

            if (isRightHand == false)
            {
                weight = (1 - _anim.GetFloat(AnimatorHashes.LHWeight)) * handWeight;
                handIKGoal = AvatarIKGoal.LeftHand;
                handIKHint = AvatarIKHint.LeftElbow;
            }

            _anim.SetIKPositionWeight(handIKGoal, weight);
            _anim.SetIKPosition(handIKGoal, handPos);

            _anim.SetIKRotationWeight(handIKGoal, weight);
            // handRot is given in Euler degrees.
            _anim.SetIKRotation(handIKGoal, Quaternion.Euler(handRot));

            _anim.SetIKHintPositionWeight(handIKHint, weight);
            // handHipPos places the elbow hint, which bends the arm towards that point.
            _anim.SetIKHintPosition(handIKHint, handHipPos);
        }
    }
}
