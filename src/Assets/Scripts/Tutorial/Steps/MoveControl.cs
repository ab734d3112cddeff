/*
 * Tutorial step that teaches walking with the on-screen joystick. Enter disables the other HUD
 * buttons, shows the joystick in joystick mode, caches where the gesture should appear and shows
 * the move hole. Execute shows the move hint, adds up stick deflection over time and switches to
 * MoveControlToChest once the total passes one. While the player stands still it shows a move
 * gesture on the stick. Exit removes the hole, gesture, targets and hint, resets the buttons and
 * puts the joystick back into FPS-keys mode.
 */
using System;
using ConcreteSharedLogic.src;
using CustomInput;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using UI.PlayerControls;
using UnityEngine;
using static CustomInput.CustomButton;

namespace Tutorial
{
    [Serializable]
    public class MoveControl : FSMState<TutorialManager, TutorialStep>
    {
        public override TutorialStep StateID => TutorialStep.MoveControl;

        /// <summary>
        /// Accumulated stick travel: the deflection of both axes times frame time. Neither Enter
        /// nor Exit resets it.
        /// </summary>
        private float _changeTargetTempTime = 0f;

        /// <summary>
        /// Total travel needed. With both axes at 0.5 the sum grows by 1 per second, so the step
        /// ends after about one second of movement.
        /// </summary>
        private float _changeTargetTime = 1f;
        private GameObject _playerObj;
        private Core.Interactions.InteractionDetector _playerInteractionDetector;
        private bool _isPlayerCatchChest;
        /// <summary>
        /// Local position of the joystick's first child plus that of its own first child, used as
        /// the spot for the move gesture.
        /// </summary>
        private Vector3 _gesturePos;
        private Vector3 _chestPos;

        public override void Enter()
        {
            _entity.GetButtonsManager().DisableButton("Sneak");
            _entity.GetButtonsManager().DisableButton("Auto");
            _entity.GetButtonsManager().DisableButton("Inventory");
            _entity.GetButtonsManager().DisableButton("Craft");
            _entity.GetButtonsManager().DisableButton("Shop");
            _entity.GetButtonsManager().DisableButton("Aiming");
            _entity.GetButtonsManager().DisableButton("Interaction");
            _entity.GetButtonsManager().DisableButton("Build");
            _entity.GetButtonsManager().DisableButton("FastSlot");
            _entity.GetButtonsManager().DisableButton("Quest");
            _entity.GetButtonsManager().DisableButton("QuestPanel");
            _entity.GetButtonsManager().DisableButton("Raft");
            _entity.GetButtonsManager().SetActiveOfButton("Joystick", true);

            CustomJoyStick joystick = _entity.GetButtonsManager().GetButtonObj("Joystick").transform.GetComponentInChildren<CustomJoyStick>();
            // The movement type is switched for this step and set back to FPSkeys in Exit.
            joystick.SetNewType((int)MovementType.Joystick);

            _playerObj = GameObject.FindGameObjectWithTag("Player");

            Vector3 joystickPosition = _entity.GetButtonsManager().GetButtonObj("Joystick").transform.GetChild(0).localPosition;
            Vector3 joystickTargetPosition = _entity.GetButtonsManager().GetButtonObj("Joystick").transform.GetChild(0).GetChild(0).localPosition;

            _gesturePos = joystickPosition + joystickTargetPosition;
            _chestPos = _entity.GetTargetManager().GetTargetObj("StartChest").transform.position;

            SimpleUI.SimpleUI.Instance.GetOrCreate<HUDView>().TutorMoveHole.gameObject.SetActive(true);
        }

        public override void Execute()
        {
            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_move"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0f));

            bool isGestureOnScene = _entity.GetGestureManager().IsGestureOnScene();

            float verticalAxis = Mathf.Abs(CustomAxis.AllAxis["Vertical"].GetAxisValue());
            float horizontalAxis = Mathf.Abs(CustomAxis.AllAxis["Horizontal"].GetAxisValue());

            // A total deflection of 0.2 or less counts as standing still for the gesture, although
            // it still adds to the progress counter.
            bool isAxisMove = verticalAxis + horizontalAxis > .2f;

            // Example: 0.5 on Vertical and 0.5 on Horizontal with a 0.02 s frame adds 0.02 per
            // frame, so the threshold of 1 is passed after about 50 frames.
            _changeTargetTempTime += Time.deltaTime * (verticalAxis + horizontalAxis);
            
            // No return follows, so the gesture handling below still runs in the frame in which
            // the step changes.
            if (_changeTargetTempTime > _changeTargetTime)
            {
                _entity.ChangeStep(TutorialStep.MoveControlToChest);
            }

            if (!isAxisMove)
            {
                // The gesture is created only when none is on the scene, so a player who stands
                // still does not get a new one every frame.
                if (!isGestureOnScene)
                {
                    _entity.GetGestureManager().CreateGesture(GestureManager.GestureType.Move, _gesturePos);
                }
            }
            else
            {
                // Any real movement removes the gesture at once; it comes back when the player
                // stops.
                _entity.GetGestureManager().DeleteGesture();
            }


        }

        public override void Exit()
        {
            SimpleUI.SimpleUI.Instance.GetOrCreate<HUDView>().TutorMoveHole.gameObject.SetActive(false);
            _entity.GetGestureManager().DeleteGesture();
            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetTargetManager().DeleteAllTargets();
            _entity.GetTutMessageManager().Hide();

            CustomJoyStick joystick = _entity.GetButtonsManager().GetButtonObj("Joystick").transform.GetComponentInChildren<CustomJoyStick>();
            // Restores the FPS-keys movement type that Enter replaced.
            joystick.SetNewType((int)MovementType.FPSkeys);
        }
    }
}
