/*
 * Same flow as after the axe, but for the wooden box. The craft window is shown with a blocker
 * hole over its close button and movement is locked. Once the window is inactive, the tutorial
 * moves to building the chest. Execute reapplies the hole on each call, and Exit hides the blocker
 * and hint and releases the movement lock Enter set.
 */
using Core.Character.FirstPersonHands;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using SimpleUI.Craft;
using UnityEngine;

namespace Tutorial
{
    public class CloseCraftAfterBox : FSMState<TutorialManager, TutorialStep>
    {
        public override TutorialStep StateID { get { return TutorialStep.CloseCraftAfterBox; } }

        public override void Enter()
        {
            SimpleUI.SimpleUI.Instance.Show<CraftView>();
            SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole
                (SimpleUI.SimpleUI.Instance.Get<CraftView>().GetCloseButtonRect());
            SimpleUI.SimpleUI.Instance.Show<ModalBlockerUI>();

            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_craft_box_wood_close"),
                                                new Vector3(Screen.width * 0.33f,
                                                            Screen.height * 0.3f, 0));

            _entity.GetButtonsManager().DisableButton("Raft");

            // Held until Exit, so the player cannot walk away while the window is open.
            FirstPersonControl.IsLockMove = true;
        }

        public override void Execute()
        {
            SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole
                (SimpleUI.SimpleUI.Instance.Get<CraftView>().GetCloseButtonRect());
            SimpleUI.SimpleUI.Instance.Show<ModalBlockerUI>();

            // Any way of closing the window makes it inactive and ends the step.
            if (!SimpleUI.SimpleUI.Instance.Get<CraftView>().gameObject.activeInHierarchy)
            {
                _entity.ChangeStep(TutorialStep.BuildChest);
            }
        }

        public override void Exit()
        {
            SimpleUI.SimpleUI.Instance.Hide<ModalBlockerUI>();

            _entity.GetTutMessageManager().Hide();

            FirstPersonControl.IsLockMove = false;
        }
    }
}
