/*
 * Tutorial step in which the player empties the opened chest. While the inventory view is open, it
 * highlights the take-all button every frame. When the other storage shown in the view is empty,
 * it moves on to OpenInvetory; if the player closes the view first, it returns to OpenContainer.
 * Exit closes the inventory view, hint and blocker and frees movement.
 */
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using SimpleUI.Inventory;
using UnityEngine;
using ConcreteSharedLogic.src;

namespace Tutorial
{
    public class GetItemsFromContainerStep : FSMState<TutorialManager, TutorialStep>
    {
        public override TutorialStep StateID => TutorialStep.GetItemsFromContainer;

        public override void Enter()
        {
            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_get_chest_items"), new Vector3(Screen.width * 0.5f, Screen.height * 0.3f, 0f));
            Core.Character.FirstPersonHands.FirstPersonControl.IsLockMove = true;
        }

        public override void Execute()
        {
            var inventory = SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>();
            // Closing the view without emptying the chest sends the player back one step to reopen
            // it.
            if (!inventory.gameObject.activeInHierarchy)
            {
                _entity.ChangeStep(TutorialStep.OpenContainer);
                return;
            }
            
            var modalUI = SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>();
            modalUI.ActivateHole(inventory.GetTakeAllBtnRect(), 1f);
            SimpleUI.SimpleUI.Instance.Show<ModalBlockerUI>();

            // The storage checked is the one the view shows beside the player's own, and its index
            // is read from the view every frame.
            if (UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>().IsEmpty(inventory.GetOtherInventoryIndex()))
            {
                _entity.ChangeStep(TutorialStep.OpenInvetory);
            }
        }

        public override void Exit()
        {
            var inventory = SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>();
            inventory.gameObject.SetActive(false);
            _entity.GetTutMessageManager().Hide();
            SimpleUI.SimpleUI.Instance.Hide<ModalBlockerUI>();

            Core.Character.FirstPersonHands.FirstPersonControl.IsLockMove = false;
        }
    }
}
