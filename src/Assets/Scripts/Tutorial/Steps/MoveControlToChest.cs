/*
 * Tutorial step that guides the player to the starting chest. Enter limits the HUD to the
 * joystick, marks the chest with a target above it, turns the view toward the chest for two
 * seconds and spawns a path indicator from the player to the chest. Execute switches to
 * OpenContainer once the player is closer than 3.5 units. Exit clears the targets, hint and
 * indicator and restores the joystick mode. It also gives the player back their own target
 * finding.
 */
using System.Collections;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using UnityEngine;
using CustomInput;
using UI.PlayerControls;
using static CustomInput.CustomButton;
using UnityEngine.SceneManagement;
using Core.Interactions;
using ConcreteSharedLogic.src;
using Core.Character.FirstPersonHands;

namespace Tutorial
{
    public class MoveControlToChest : FSMState<TutorialManager, TutorialStep>
    {
        public override TutorialStep StateID => TutorialStep.MoveControlToChest;

        private GameObject _playerObj;
        /// <summary>
        /// Read once in Enter, so the distance check assumes the chest does not move during this
        /// step.
        /// </summary>
        private Vector3 _chestPos;
        /// <summary>
        /// Tighter than the 4-unit limit in OpenContainer that sends the player back here. Between
        /// 3.5 and 4 units neither step switches, so the two steps cannot flip back and forth every
        /// frame at one distance.
        /// </summary>
        private float _targetDistance = 3.5f;
        private GameObject _wayNotifObj;
        private WayNotifier _wayNotif;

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
            _entity.GetButtonsManager().DisableButton("Interaction");
            _entity.GetButtonsManager().DisableButton("Raft");

            _entity.GetButtonsManager().SetActiveOfButton("Joystick", true);

            CustomJoyStick joystick = _entity.GetButtonsManager().GetButtonObj("Joystick").transform.GetComponentInChildren<CustomJoyStick>();
            joystick.SetNewType((int)MovementType.Joystick);

            _playerObj = GameObject.FindGameObjectWithTag("Player");

            _chestPos = _entity.GetTargetManager().GetTargetObj("StartChest").transform.position;

            // The marker is placed 2 units above the chest, and the chest's transform is passed
            // along with it.
            _entity.GetTargetManager().CreateTarget(_chestPos + Vector3.up * 2f, _entity.GetTargetManager().GetTargetObj("StartChest").transform);

            // The target finder stays off while the look-at target is set. The coroutine or Exit,
            // whichever runs first, turns it back on.
            _playerObj.GetComponent<FPTargetFinder>().enabled = false;
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(_entity.GetTargetManager().GetTargetObj("StartChest").transform);
            // Started on the manager and not stopped in Exit, so it still runs its two-second
            // delay if the step has already ended.
            _entity.StartCoroutine(SetNullTarget());
            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_move_to_chest"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0f));

            // Resources.Load returns null if no prefab named WayNotifier exists under a Resources
            // folder, and then Instantiate fails.
            _wayNotifObj = GameObject.Instantiate(Resources.Load<GameObject>("WayNotifier"));
            _wayNotif = _wayNotifObj.GetComponent<WayNotifier>();
            // The path starts at the player's position when Enter runs and is not updated by this
            // step.
            _wayNotif.ShowWay(_playerObj.transform.position, _chestPos, 3f, 10f, true);
            
        }

        private IEnumerator SetNullTarget()
        {
            yield return new WaitForSeconds(2f);
            // After the delay the forced look-at is cleared and the player's own target finding
            // resumes.
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
            _playerObj.GetComponent<FPTargetFinder>().enabled = true;
        }

        public override void Execute()
        {
            Vector3 playerPos = _playerObj.transform.position;

            float dist = Vector3.Distance(playerPos, _chestPos);

            // Strict less-than, so a player exactly 3.5 units away has not yet arrived.
            if (dist < _targetDistance)
            {
                _entity.ChangeStep(TutorialStep.OpenContainer);
            }
        }

        public override void Exit()
        {
            _entity.GetGestureManager().DeleteGesture();
            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetTargetManager().DeleteAllTargets();
            _entity.GetTutMessageManager().Hide();

            CustomJoyStick joystick = _entity.GetButtonsManager().GetButtonObj("Joystick").transform.GetComponentInChildren<CustomJoyStick>();
            joystick.SetNewType((int)MovementType.FPSkeys);

            // Repeated here so that leaving within the first two seconds still releases the view
            // before the coroutine does.
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
            _playerObj.GetComponent<FPTargetFinder>().enabled = true;
            
            GameObject.Destroy(_wayNotifObj);
        }
    }
}
