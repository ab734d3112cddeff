/*
 * Tutorial step in which the player opens the chest. Enter caches the player, disables most HUD
 * buttons but leaves Interaction, shows the hint and freezes movement. Execute highlights the
 * Interaction button whenever an interaction is selected and returns to MoveControlToChest if the
 * player is more than 4 units from the chest. It moves on to GetItemsFromContainer once the
 * inventory view appears. Exit clears the highlight, resets the buttons, hides the hint and frees
 * movement.
 */
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using UnityEngine;
using CustomInput;
using UI.PlayerControls;
using SimpleUI.Inventory;
using Core.Interactions;
using ConcreteSharedLogic.src;
using SharedLogic.ConcreteSharedLogic.src.Items;
using SimpleUI.Craft;

namespace Tutorial
{
    public class OpenContainer : FSMState<TutorialManager, TutorialStep>
    {
        public override TutorialStep StateID => TutorialStep.OpenContainer;

        private GameObject _playerObj;
        /// <summary>
        /// Looser than the 3.5 units needed to enter this step, so a player standing between the
        /// two distances stays here.
        /// </summary>
        private float _targetDistance = 4f;

        public override void Enter()
        {
            _playerObj = GameObject.FindGameObjectWithTag("Player");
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

            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_chest_open"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0f));

            Core.Character.FirstPersonHands.FirstPersonControl.IsLockMove = true;
        }

        public override void Execute()
        {
            Vector3 playerPos = _playerObj.transform.position;
            // Read every frame from the target manager, so the StartChest target must still be
            // registered while this step runs.
            Vector3 chestPos = _entity.GetTargetManager().GetTargetObj("StartChest").transform.position;

            float dist = Vector3.Distance(playerPos, chestPos);

            // The highlight follows the current selection every frame, turning on and off as the
            // selection appears or goes.
            if (AbstractInteraction.CurrentSelected != null)
            {
                _entity.GetButtonsManager().ActiveButtonOn("Interaction", 0.67f);
            }
            else
            {
                _entity.GetButtonsManager().ActiveButtonOff();
            }


            // Distance is checked before the inventory, so being too far wins even when the view
            // is open.
            if (dist > _targetDistance)
            {
                _entity.ChangeStep(TutorialStep.MoveControlToChest);
                return;
            }

            var inventory = SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>();
            // Opening the chest is detected by the inventory view becoming active, not by the
            // interaction itself.
            if (inventory.gameObject.activeInHierarchy)
            {
                _entity.ChangeStep(TutorialStep.GetItemsFromContainer);
                return;
            }
        }

        public override void Exit()
        {
            _entity.GetButtonsManager().ActiveButtonOff();
            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetTutMessageManager().Hide();

            Core.Character.FirstPersonHands.FirstPersonControl.IsLockMove = false;
        }
    }
}
