/*
 * Teaches crafting the stone axe. Enter tops up the inventory to what the recipe needs, opens the
 * craft window and shows a hint. Execute moves the blocker hole from the recipe entry to the craft
 * button once the axe recipe is selected. When the inventory holds at least one axe, it switches
 * to closing the window. Exit hides the blocker and the hint.
 */
using System.Linq;
using ConcreteSharedLogic.src;
using Core.Character.FirstPersonHands;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using SimpleUI.Craft;
using UnityEngine;
namespace Tutorial
{
    public class CraftAxeStep : FSMState<TutorialManager, TutorialStep>
    {
        public override TutorialStep StateID { get { return TutorialStep.CraftAxe; } }

        private ConcreteSharedLogic.src.Modules.PlayerInventoryModule _playerInventory;
        private CraftRecipe _recipe;

        public override void Enter()
        {
            _playerInventory = UnitySharedLogic.Instance.SharedLogic.Get<ConcreteSharedLogic.src.Modules.PlayerInventoryModule>();

            // First throws if no recipe produces the axe, so the definitions must contain one.
            _recipe = ConcreteSharedLogic.src.Items.Definitions.GetAll<CraftRecipe>().First(c => c.ProductId == "tool_axe_stone");

            foreach (var recipeRequirement in _recipe.Requirements)
            {
                // Adds only the shortfall. For example, needing 3 of an item while holding 1 adds
                // 2; holding 5 gives -2 and adds nothing.
                var toAdd = recipeRequirement.Value - _playerInventory.Count(recipeRequirement.Key);
                if(toAdd > 0)_playerInventory.Add(recipeRequirement.Key, toAdd);
            }

            SimpleUI.SimpleUI.Instance.Show<CraftView>();

            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_craft_axe"),
                                                new Vector3(Screen.width * 0.33f,
                                                            Screen.height * 0.3f, 0));
        }

        public override void Execute()
        {
            var mod = SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>();
            var craft = SimpleUI.SimpleUI.Instance.Get<CraftView>();

            // Until the axe recipe is selected, only its entry is reachable; after that, only the
            // craft button is.
            if (craft.CurrentSelected != "tool_axe_stone")
            {
                mod.ActivateHole(craft.GetRectOf("tool_axe_stone"));
            }
            else
            {
                mod.ActivateHole(craft.GetRectOfCraftButton());
            }

            SimpleUI.SimpleUI.Instance.Show<ModalBlockerUI>();

            // Crafting is detected through the inventory count, not through the craft UI.
            if (_playerInventory.Count("tool_axe_stone") > 0)
            {
                _entity.ChangeStep(TutorialStep.CloseCraftAfterAxe);
            }
        }

        public override void Exit()
        {
            SimpleUI.SimpleUI.Instance.Hide<ModalBlockerUI>();

            _entity.GetTutMessageManager().Hide();
        }
    }
}
