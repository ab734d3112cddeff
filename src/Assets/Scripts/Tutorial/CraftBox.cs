/*
 * Tutorial step that walks the player through crafting a wooden box. Enter opens the craft view,
 * freezes movement and tops up the inventory so that the box recipe's requirements are met.
 * Execute then runs every frame and moves a highlight hole from the recipe entry to the craft
 * button, depending on what is selected. The step ends once the inventory holds a box, and Exit
 * removes the overlay and hint and frees movement.
 */
using System.Linq;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Items;
using ConcreteSharedLogic.src.Modules;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using SimpleUI.Craft;
using UnityEngine;

namespace Tutorial
{
    public class CraftBox : FSMState<TutorialManager, TutorialStep>
    {
        public override TutorialStep StateID => TutorialStep.CraftBox;

        private PlayerInventoryModule _playerInventory;
        private CraftRecipe _craftDef;

        public override void Enter()
        {
            _playerInventory = UnitySharedLogic.Instance.SharedLogic.Get<PlayerInventoryModule>();

            SimpleUI.SimpleUI.Instance.Show<CraftView>();

            Core.Character.FirstPersonHands.FirstPersonControl.IsLockMove = true;
            
            // First throws InvalidOperationException if no recipe produces this id, so the
            // definitions must contain it before this step starts.
            _craftDef = Definitions.GetAll<CraftRecipe>().First(c => c.ProductId == "furniture_box_wood");

            _playerInventory = UnitySharedLogic.Instance.SharedLogic.Get<PlayerInventoryModule>();
            foreach (var pair in _craftDef.Requirements)
            {
                // Adds only the shortfall. If the recipe needs 4 and the player holds 1, then 3
                // are added; if the player holds 5, the result is -1 and nothing is added or
                // removed.
                var count = pair.Value - _playerInventory.Count(pair.Key);
                if (count > 0)
                {
                    _playerInventory.Add(pair.Key, count);
                }
            }
        }

        public override void Execute()
        {
            var modalUI = SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>();
            
            var craft = SimpleUI.SimpleUI.Instance.Get<CraftView>();

            // Until the box recipe is selected the hole sits over its list entry; after that it
            // moves to the craft button.
            if(craft.CurrentSelected != "furniture_box_wood") 
            {
                _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_open_craft_box_wood_choose"), new Vector3(Screen.width * 0.33f, Screen.height * 0.3f, 0f));
                modalUI.ActivateHole(craft.GetRectOf("furniture_box_wood"), 1f);
            }
            else 
            {
                _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_craft_box_wood"), new Vector3(Screen.width * 0.33f, Screen.height * 0.3f, 0f));
                modalUI.ActivateHole(craft.GetRectOfCraftButton(), 1f);
            }
            
            // The hole is placed before the blocker is shown, and this repeats every frame, so the
            // hole follows whichever target the selection calls for.
            SimpleUI.SimpleUI.Instance.Show<ModalBlockerUI>();

            // Crafting is detected through the inventory count rather than the button, so any way
            // of getting a box ends the step.
            if (_playerInventory.Count("furniture_box_wood") > 0)
            {
                _entity.ChangeStep(TutorialStep.CloseCraftAfterBox);
            }
        }

        public override void Exit()
        {
            SimpleUI.SimpleUI.Instance.Hide<ModalBlockerUI>();
            _entity.GetTutMessageManager().Hide();

            Core.Character.FirstPersonHands.FirstPersonControl.IsLockMove = false;
        }
    }
}
