/*
 * Final tutorial step; all of its work happens in Enter. It looks up the start quest, takes it and
 * marks it taken. It returns the HUD to its starting state with Quest enabled, clears tutorial
 * visuals and the movement lock, and calls DestroyThis on the manager. If the Pro version module
 * reports a start gift, a dialog is shown, and the shop's first toggle then has its change
 * listeners fired.
 */
using ConcreteSharedLogic.src;
using Core.Character.FirstPersonHands;
using Core.Quayside;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using SimpleUI.YesNoDialog;
using UnityEngine;
using UnityEngine.UI;

namespace Tutorial
{
    public class CompletedStep : FSMState<TutorialManager, TutorialStep>
    {
        public override TutorialStep StateID { get { return TutorialStep.Completed; } }
        public override void Enter()
        {
            // The same quest ID is used for lookup and for the state flag, so the two must stay in
            // step.
            var quest = UnitySharedLogic.Instance.SharedLogic.Get<ConcreteSharedLogic.Modules.QuestModule>().GetQuestByID("home_island_start_quest");
            UnitySharedLogic.Instance.SharedLogic.Get<ConcreteSharedLogic.Modules.QuestModule>().TakeQuest(quest);
            UnitySharedLogic.Instance.SharedLogic.Get<ConcreteSharedLogic.Modules.QuestModule>().SetQuestState(ConcreteSharedLogic.Modules.QuestModule.QuestParameterType.IsTaken,
                                                                                                               "home_island_start_quest", true);

            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetButtonsManager().EnableButton("Quest");
            _entity.GetGestureManager().DeleteGesture();
            _entity.GetTargetManager().DeleteAllTargets();
            _entity.GetTutMessageManager().Hide();
            FirstPersonControl.IsLockMove = false;

            _entity.DestroyThis();

            // Both conditions must hold: a Pro build and a start gift reported by the module.
            if (Constants.IsProVersion && UnitySharedLogic.Instance.SharedLogic.Get<SharedLogic.ConcreteSharedLogic.src.Modules.ProVersionModule>().GetStartGift())
            {
                YesNoDialog.Show(GameLocalization.Localize("start_gift_title"), GameLocalization.Localize("start_gift_description"), GameLocalization.Localize("ok_key"));
            }

            // Passing true includes inactive children. Invoking onValueChanged runs the toggle's
            // listeners with true but does not change its isOn value.
            var shopToggle = SimpleUI.SimpleUI.Instance.Get<ShopManagerUI>().transform.GetComponentInChildren<Toggle>(true);
            if (shopToggle != null)
            {
                shopToggle.onValueChanged.Invoke(true);
            }
        }
    }
}
