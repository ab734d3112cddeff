/*
 * Runs a character's death once, and a repeat call does nothing. It fires the death animator
 * trigger, stops attack input, stops and disables path following, and disables the tutorial input.
 * It then switches the safety and unsafety AI components to their dead state, or just disables
 * them while the tutorial is not completed. DieWithDestroy does all of this and then destroys the
 * object after the given delay.
 */
using ConcreteSharedLogic.src;
using Core.Character.AI;
using Pathfinding;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;

namespace Core.Character
{
    public class DieController : MonoBehaviour, IDieController
    {
        [SerializeField] private string _deathTriggerName = "Death";

        /// <summary>
        /// The flag is set before any side effect, so a second Die call, for example through
        /// DieWithDestroy, returns at once.
        /// </summary>
        private bool _isDead;

        public void Die()
        {
            if (_isDead)
            {
                return;
            }

            _isDead = true;

            var anim = GetComponentInChildren<Animator>();
            if (anim != null)
            {
                anim.SetTrigger(_deathTriggerName);
            }

            var attacker = GetComponent<CharacterAttacker>();
            if (attacker != null)
            {
                attacker.SetAttackInputs(false);
            }

            var aiPath = GetComponent<AIPath>();
            if (aiPath != null)
            {
                aiPath.canMove = false;
                aiPath.enabled = false;
            }

            var tutorInput = GetComponent<HumanoidTutorInput>();
            if (tutorInput != null)
            {
                tutorInput.enabled = false;
            }

            // The tutorial state is read once and used for both AI components.
            bool tutorialCompleted = UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>().IsTutorialCompleted();

            var safetyInput = GetComponent<SafetyInput>();
            if (safetyInput != null)
            {
                if (tutorialCompleted)
                {
                    safetyInput.SetDeadState();
                }
                else
                {
                    safetyInput.enabled = false;
                }
            }

            var unSafetyInput = GetComponent<UnSafetyInput>();
            if (unSafetyInput != null)
            {
                if (tutorialCompleted)
                {
                    unSafetyInput.SetDeadState();
                }
                else
                {
                    unSafetyInput.enabled = false;
                }
            }
        }

        public void DieWithDestroy(float delay)
        {
            Die();
            Destroy(gameObject, delay);
        }
    }
}
