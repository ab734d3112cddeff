/*
 * Runs the tutorial fight against a freshly spawned pirate. Enter disables the other buttons and
 * turns off target finding. It spawns the mob at the "EnemySpawnPlace" marker and registers it as
 * "Pirate_Tutor", where OpenPirateContainer later finds it. Execute first holds the camera on the
 * mob's head for a short time, then releases it. While the player is within 3 units, it re-aims at
 * the head and shows a modal blocker with a hole over the attack button and a "hit" prompt. The
 * step moves to OpenPirateContainer once the mob's health reaches zero, and Exit resets buttons,
 * camera, blocker and the Attack button.
 */
using Core;
using Core.Character.FirstPersonHands;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SharedLogic.ConcreteSharedLogic.src;
using Core.Interactions;
using Core.Interactions.Concrete;
using CustomInput;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SimpleUI;
using SimpleUI.Inventory;

namespace Tutorial
{
    public class WarStep : FSMState<TutorialManager, TutorialStep>
    {
        #region Fields

        private GameObject _playerObj;
        private Animator _anim;
        private TutorIslandMob _tutorIslandMob;

        #endregion

        #region FSM

        /// <summary>
        /// This counts the seconds spent in the opening look. It grows only while it is below
        /// _firstLookTimer.
        /// </summary>
        private float _lookTime;
        private float _firstLookTimer = 0.5f;

        #endregion


        #region FSMOverride

        public override TutorialStep StateID => TutorialStep.War;

        public override void Enter()
        {
            _entity.GetButtonsManager().DisableButton("Sneak");
            _entity.GetButtonsManager().DisableButton("Auto");
            _entity.GetButtonsManager().DisableButton("Inventory");
            _entity.GetButtonsManager().DisableButton("Craft");
            _entity.GetButtonsManager().DisableButton("Shop");
            _entity.GetButtonsManager().DisableButton("Aiming");
            _entity.GetButtonsManager().DisableButton("Build");
            _entity.GetButtonsManager().DisableButton("FastSlot");
            _entity.GetButtonsManager().DisableButton("Quest");
            _entity.GetButtonsManager().DisableButton("QuestPanel");
            _entity.GetButtonsManager().DisableButton("Raft");

            _playerObj = GameObject.FindGameObjectWithTag("Player");

            _playerObj.GetComponent<FPTargetFinder>().enabled = false;

            GameObject pref = Resources.Load<GameObject>("Mobs/Pirate_Tutor");
            GameObject mobObj = GameObject.Instantiate(pref);
            mobObj.transform.position = _entity.GetTargetManager().GetTargetObj("EnemySpawnPlace").transform.position;
            _entity.GetTargetManager().AddUnit("Pirate_Tutor", mobObj);
            _tutorIslandMob = mobObj.GetComponent<TutorIslandMob>();
            // The true argument lets the search find an Animator on inactive child objects.
            _anim = mobObj.GetComponentInChildren<Animator>(true);
            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_war_start"),
                new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0));
        }

        public override void Execute()
        {
            // Death is checked first, so the frame on which the step changes does no camera or
            // blocker work.
            if (_tutorIslandMob.Health <= 0)
            {
                _entity.ChangeStep(TutorialStep.OpenPirateContainer);
                return;
            }
            
            // The camera is held on the head until 0.5 seconds of frame time have been
            // accumulated, which is about 30 frames at 60 fps. After that the else branch releases
            // it each frame.
            if (_firstLookTimer > _lookTime)
            {
                _playerObj.GetComponent<FirstPersonControl>()
                    .SetLookAtTarget(_anim.GetBoneTransform(HumanBodyBones.Head));
                _lookTime += Time.deltaTime;
            }
            else
            {
                _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
            }

            // Being close overrides the release above within the same frame. The blocker, its hole
            // and the prompt are reapplied on every frame while the distance stays under 3 units.
            if (Vector3.Distance(_playerObj.transform.position, _tutorIslandMob.transform.position) < 3)
            {
                _playerObj.GetComponent<FirstPersonControl>()
                    .SetLookAtTarget(_anim.GetBoneTransform(HumanBodyBones.Head));
                // The hole is cut at the manager's AttackButtonRect before the blocker is shown.
                SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole(_entity.AttackButtonRect);
                SimpleUI.SimpleUI.Instance.Show<ModalBlockerUI>();
                _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_war_hit"),
                    new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0));
            }
        }

        public override void Exit()
        {
            _entity.GetGestureManager().DeleteGesture();
            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetButtonsManager().ActiveButtonOff();
            _entity.GetTargetManager().DeleteAllTargets();
            _entity.GetButtonsManager().SetActiveOfButton("Joystick", true);

            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
            _playerObj.GetComponent<FPTargetFinder>().enabled = true;
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
            // Hides the blocker that may have been shown while the player was close to the mob.
            SimpleUI.SimpleUI.Instance.Hide<ModalBlockerUI>();
           // Forces the Attack button, looked up in the static button map, into its released
           // state.
           CustomButton.AllButtons["Attack"].Release();
            // This step never locks movement itself, but it clears the lock on leaving.
            FirstPersonControl.IsLockMove = false;
        }

        #endregion
    }
}
