/*
 * Tutorial step that teaches looking around. Enter disables the other HUD buttons, hides the
 * joystick and freezes movement, then shows a swipe gesture, the look hint and the eye hole.
 * Execute adds up how far the look axes have moved and switches to MoveControl once the total
 * passes a threshold. Exit undoes these changes, returning the buttons to their starting state and
 * showing the joystick again.
 */
using System;
using ConcreteSharedLogic.src;
using CustomInput;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using SimpleUI.Inventory;
using UI.PlayerControls;
using UnityEngine;

namespace Tutorial
{
    [Serializable]
    public class EyeControl : FSMState<TutorialManager, TutorialStep>
    {
        public override TutorialStep StateID => TutorialStep.EyeСontrol;

        /// <summary>
        /// Accumulated look input. Both axes are summed as absolute values scaled by frame time, so
        /// movement in opposite directions never cancels out.
        /// </summary>
        private float _tempSumOfMovement;
        /// <summary>
        /// Threshold for the sum. A steady value of 1 on one axis reaches it after about 0.635 s,
        /// and a value of 0.5 on both axes takes the same time.
        /// </summary>
        private float _neededSumOfMovement = 0.635f;
        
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
            _entity.GetButtonsManager().DisableButton("Interaction");
            _entity.GetButtonsManager().DisableButton("QuestPanel");
            _entity.GetButtonsManager().DisableButton("Raft");
            // Only looking is taught here, so the movement joystick stays hidden until Exit shows
            // it again.
            _entity.GetButtonsManager().SetActiveOfButton("Joystick", false);

            _entity.GetGestureManager().CreateGesture(GestureManager.GestureType.Swipe, new Vector2(Screen.width*0.25f, 0));
            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_look"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0f));

            Core.Character.FirstPersonHands.FirstPersonControl.IsLockMove = true;
            SimpleUI.SimpleUI.Instance.GetOrCreate<HUDView>().TutorEyeHole.gameObject.SetActive(true);
            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_look"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0f));
        }
        
        public override void Execute()
        {
            // Multiplying by Time.deltaTime makes progress depend on how long the player moves the
            // view, not on the frame rate.
            _tempSumOfMovement += Mathf.Abs(CustomAxis.AllAxis["Mouse X"].GetAxisValue()) * Time.deltaTime;
            _tempSumOfMovement += Mathf.Abs(CustomAxis.AllAxis["Mouse Y"].GetAxisValue()) * Time.deltaTime;

            // Checked every frame after accumulating. Neither Enter nor Exit resets the sum, so a
            // later entry into this step continues from the previous total.
            if (_tempSumOfMovement > _neededSumOfMovement)
            {
                _entity.ChangeStep(TutorialStep.MoveControl);
            }
        }

        public override void Exit()
        {
            SimpleUI.SimpleUI.Instance.GetOrCreate<HUDView>().TutorEyeHole.gameObject.SetActive(false);
            _entity.GetGestureManager().DeleteGesture();
            // All buttons go back to their starting state before the joystick is shown again.
            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetTutMessageManager().Hide();
            _entity.GetButtonsManager().SetActiveOfButton("Joystick", true);

            Core.Character.FirstPersonHands.FirstPersonControl.IsLockMove = false;
        }
    }
}
