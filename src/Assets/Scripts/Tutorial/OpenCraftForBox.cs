/*
 * Runs the tutorial step that asks the player to open the crafting screen. Enter disables the
 * other HUD buttons, shows a localized prompt at 70% of screen height and locks player movement.
 * Execute keeps the Craft button highlighted and moves to the CraftBox step once the craft view
 * exists and is active. Exit clears the gesture, the highlight and the prompt, resets all buttons
 * and unlocks movement.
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

namespace Tutorial
{
    public class OpenCraftForBox : FSMState<TutorialManager, TutorialStep>
    {
        #region FSMOverride

        public override TutorialStep StateID => TutorialStep.OpenCraftForBox;

        public override void Enter()
        {
            _entity.GetButtonsManager().DisableButton("Sneak");
            _entity.GetButtonsManager().DisableButton("Auto");
            _entity.GetButtonsManager().DisableButton("Shop");
            _entity.GetButtonsManager().DisableButton("Aiming");
            _entity.GetButtonsManager().DisableButton("Build");
            _entity.GetButtonsManager().DisableButton("FastSlot");
            _entity.GetButtonsManager().DisableButton("Quest");
            _entity.GetButtonsManager().DisableButton("QuestPanel");
            _entity.GetButtonsManager().DisableButton("Raft");

            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_open_craft_box_wood"),
                new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0));

            FirstPersonControl.IsLockMove = true;
        }

        public override void Execute()
        {
            // This runs on every Execute call, so the highlight is reapplied each tick rather than
            // once in Enter.
            _entity.GetButtonsManager().ActiveButtonOn("Craft");

            // The first test uses the Unity object's bool conversion, so a craft view that is
            // missing or destroyed stops the check before its gameObject is read. The step
            // advances only when the view is both active itself and active in the hierarchy.
            if (SimpleUI.SimpleUI.Instance.Get<SimpleUI.Craft.CraftView>() &&
                SimpleUI.SimpleUI.Instance.Get<SimpleUI.Craft.CraftView>().gameObject.activeInHierarchy &&
                SimpleUI.SimpleUI.Instance.Get<SimpleUI.Craft.CraftView>().gameObject.activeSelf)
            {
                _entity.ChangeStep(TutorialStep.CraftBox);
            }
        }

        public override void Exit()
        {
            _entity.GetGestureManager().DeleteGesture();
            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetButtonsManager().ActiveButtonOff();
            _entity.GetTutMessageManager().Hide();

            FirstPersonControl.IsLockMove = false;
        }

        #endregion
    }
}
