/*
 * Runs the tutorial step in which the player opens the defeated pirate's loot. Enter makes sure a
 * mob registered as "Pirate_Tutor" exists, spawning a dead one if needed. It then turns off
 * automatic target finding and points the camera at the mob's head bone. Execute highlights the
 * Interaction button while something is selected within reach of the mob. It moves to the
 * GetPirateLoot step once the inventory view is active. Exit releases the forced look, turns
 * target finding back on, resets the buttons and hides the prompt.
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
using SimpleUI;
using SimpleUI.Inventory;

namespace Tutorial
{
    public class OpenPirateContainer : FSMState<TutorialManager, TutorialStep>
    {
        #region Fields

        private Animator _anim;
        private GameObject _playerObj;
        private GameObject _mobObj;
        /// <summary>
        /// This is a distance in world units, compared against Vector3.Distance between the player
        /// and the mob in Execute.
        /// </summary>
        private float _targetDistance = 3f;

        #endregion

        #region FSMOverride

        public override TutorialStep StateID => TutorialStep.OpenPirateContainer;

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

            // If no object is registered under this name, a mob is created at the
            // "EnemySpawnPlace" marker, forced dead without XP and registered. This way the lookup
            // below always finds one. WarStep registers its mob under the same name, and that mob
            // is reused here.
            if (_entity.GetTargetManager().GetTargetObj("Pirate_Tutor") == null)
            {
                GameObject pref = Resources.Load<GameObject>("Mobs/Pirate_Tutor");
                _mobObj = GameObject.Instantiate(pref);
                _mobObj.transform.position = _entity.GetTargetManager().GetTargetObj("EnemySpawnPlace").transform
                    .position;
                _mobObj.GetComponent<TutorIslandMob>().ForceSetDeadWithoutXP();
                _entity.GetTargetManager().AddUnit("Pirate_Tutor", _mobObj);
            }

            _mobObj = _entity.GetTargetManager().GetTargetObj("Pirate_Tutor");
            // The Animator is read from the mob's root object and supplies the head bone used as
            // the camera's look target.
            _anim = _mobObj.GetComponent<Animator>();

            // Target finding stays off while the camera is aimed by hand, and Exit turns it back
            // on.
            _playerObj.GetComponent<FPTargetFinder>().enabled = false;
            _playerObj.GetComponent<FirstPersonControl>()
                .SetLookAtTarget(_anim.GetBoneTransform(HumanBodyBones.Head));

            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_open_loot"),
                new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0));
        }

        public override void Execute()
        {
            // The test accepts any selected interaction, not only the mob's, but it also requires
            // the player to be closer to the mob than _targetDistance. For example, at 2.5 units
            // the button is highlighted, and at 3.2 units the highlight is cleared.
            if (AbstractInteraction.CurrentSelected != null &&
                Vector3.Distance(_playerObj.transform.position, _mobObj.transform.position) < _targetDistance)
            {
                _entity.GetButtonsManager().ActiveButtonOn("Interaction", 0.67f);
            }
            else
            {
                _entity.GetButtonsManager().ActiveButtonOff();
            }

            // GetOrCreate builds the inventory view if it is absent, so this check never reads a
            // missing view.
            if (SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>().gameObject.activeInHierarchy)
            {
                _entity.ChangeStep(TutorialStep.GetPirateLoot);
            }
        }

        public override void Exit()
        {
            // The look target is cleared before target finding is re-enabled, so the finder starts
            // without a forced aim.
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
            _playerObj.GetComponent<FPTargetFinder>().enabled = true;
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
            _entity.GetButtonsManager().ActiveButtonOff();
            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetTutMessageManager().Hide();
        }

        #endregion
    }
}
