/*
 * Asks the player to close the inventory with movement locked, then moves on to resource
 * collection. Unlike the craft steps, Enter opens no window and only shows the hint and locks
 * movement. Execute gets or creates the inventory view, places the blocker hole over its close
 * button, and leaves once the view is inactive. Exit resets buttons, hides the hint and blocker,
 * and unlocks movement.
 */
using Core.Character.FirstPersonHands;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using SimpleUI.Inventory;
using UnityEngine;

namespace Tutorial
{
    public class CloseInventoryStep : FSMState<TutorialManager, TutorialStep>
    {
        public override TutorialStep StateID { get { return TutorialStep.CloseInventory; } }

        public override void Enter()
        {
            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_chest_close"),
                                                new Vector3(Screen.width * 0.5f,
                                                            Screen.height * 0.3f, 0));

            FirstPersonControl.IsLockMove = true;
        }

        public override void Execute()
        {
            var inventoryView = SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>();
            SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole(inventoryView.GetCloseBtnRect());
            SimpleUI.SimpleUI.Instance.Show<ModalBlockerUI>();

            // The view's active state is the only exit signal; nothing here checks how it was
            // closed.
            if (!inventoryView.gameObject.activeInHierarchy)
            {
                _entity.ChangeStep(TutorialStep.ResourceCollection);
            }
        }

        public override void Exit()
        {
            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetTutMessageManager().Hide();

            SimpleUI.SimpleUI.Instance.Hide<ModalBlockerUI>();
            FirstPersonControl.IsLockMove = false;
        }
    }
}
