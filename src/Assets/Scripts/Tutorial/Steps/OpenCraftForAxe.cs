/*
 * Tutorial step that asks the player to open the craft menu for an axe. Enter disables the buttons
 * not needed here but leaves Craft, Inventory and Interaction alone, highlights Craft and shows
 * the hint. Execute switches to CraftAxe as soon as a CraftView exists and is active. Exit resets
 * the buttons and removes the highlight, gesture and hint.
 */
using ConcreteSharedLogic.src;
using Core.Interactions;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using SimpleUI.Craft;
using SimpleUI.Inventory;
using UnityEngine;

namespace Tutorial
{
    public class OpenCraftForAxe : FSMState<TutorialManager, TutorialStep>
    {
        public override TutorialStep StateID => TutorialStep.OpenCraftForAxe;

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

            // Unlike earlier steps, Craft is highlighted rather than disabled, since it is the
            // button this step asks for.
            _entity.GetButtonsManager().ActiveButtonOn("Craft", 1f);

            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_open_craft_axe"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0f));
        }

        public override void Execute()
        {
            // Unity's bool check on the view is false for a null or destroyed object. Testing it
            // first keeps the second call from failing before the view has been created.
            if (SimpleUI.SimpleUI.Instance.Get<CraftView>() && SimpleUI.SimpleUI.Instance.Get<CraftView>().gameObject.activeInHierarchy)
            {
                _entity.ChangeStep(TutorialStep.CraftAxe);
            }
        }

        public override void Exit()
        {
            _entity.GetGestureManager().DeleteGesture();

            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            // Called after the buttons are reset, clearing the Craft highlight set in Enter.
            _entity.GetButtonsManager().ActiveButtonOff();
            
            _entity.GetTutMessageManager().Hide();
        }
    }
}
