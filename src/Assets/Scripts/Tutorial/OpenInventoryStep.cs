/*
 * Runs the tutorial step that asks the player to open the inventory. Enter disables every other
 * HUD button, hides the joystick, disables the touchpad, highlights the Inventory button and locks
 * movement behind a localized prompt. Execute moves to the ItemsEquiping step only when the
 * inventory view is active and showing the player-doll context. Exit shows the joystick again,
 * resets the buttons, hides the prompt and unlocks movement.
 */
using Core;
using Core.Character.FirstPersonHands;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SharedLogic.ConcreteSharedLogic.src;
using Core.Interactions;
using Core.Interactions.Concrete;
using CustomInput;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SimpleUI;
using SimpleUI.Inventory;

namespace Tutorial
{
    public class OpenInventoryStep : FSMState<TutorialManager, TutorialStep>
    {
        #region FSMOverride

        public override TutorialStep StateID => TutorialStep.OpenInvetory;

        public override void Enter()
        {
            _entity.GetButtonsManager().DisableButton("Sneak");
            _entity.GetButtonsManager().DisableButton("Auto");
            _entity.GetButtonsManager().DisableButton("Craft");
            _entity.GetButtonsManager().DisableButton("Shop");
            _entity.GetButtonsManager().DisableButton("Aiming");
            _entity.GetButtonsManager().DisableButton("Build");
            _entity.GetButtonsManager().DisableButton("FastSlot");
            _entity.GetButtonsManager().DisableButton("Quest");
            _entity.GetButtonsManager().DisableButton("QuestPanel");
            _entity.GetButtonsManager().DisableButton("Raft");
            // The joystick is hidden rather than disabled, and Exit is what shows it again.
            _entity.GetButtonsManager().SetActiveOfButton("Joystick", false);
            _entity.GetButtonsManager().DisableButton("Touchpad");

            _entity.GetButtonsManager().ActiveButtonOn("Inventory");

            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_inventory_open"),
                new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0));

            FirstPersonControl.IsLockMove = true;
        }

        public override void Execute()
        {
            // GetOrCreate makes sure the view exists, so the Get that follows finds it. Opening
            // the inventory in any context other than PlayerDoll does not advance the step.
            if (SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>().gameObject.activeInHierarchy &&
                SimpleUI.SimpleUI.Instance.Get<InventoryView>().CurrentContext == InventoryViewContext.PlayerDoll)
            {
                _entity.ChangeStep(TutorialStep.ItemsEquiping);
            }
        }

        public override void Exit()
        {
            _entity.GetButtonsManager().SetActiveOfButton("Joystick", true);
            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetTutMessageManager().Hide();

            FirstPersonControl.IsLockMove = false;
        }

        #endregion
    }
}
