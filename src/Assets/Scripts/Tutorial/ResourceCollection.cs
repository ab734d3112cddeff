/*
 * Runs the tutorial step that teaches picking up resources. Enter disables the other buttons and
 * the Action button's input component, and hooks the static pickup callback to count pickups for
 * this step. It marks every pickup within 50 units and aims the camera at the closest one for two
 * seconds. Execute switches between a "use" prompt with locked movement while a pickup is selected
 * and a "collect" prompt with free movement otherwise. It moves to OpenCraftForAxe once the
 * tutorial module's counter for this step is above zero. Exit undoes every change made in Enter,
 * including the markers and the callback.
 */
using System.Collections;
using System.Collections.Generic;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SharedLogic.ConcreteSharedLogic.src;
using ConcreteSharedLogic.src;
using Core.Interactions.Concrete;
using UnityEngine;
using System;
using Core.Character.FirstPersonHands;
using Core.Interactions;
using CustomInput;

namespace Tutorial
{
    public class ResourceCollection : FSMState<TutorialManager, TutorialStep>
    {
        #region Fields

        private GameObject _playerObj;
        private InteractionDetector _playerInteractionDetector;
        private bool _isPlayerCatchObject;
        private int _resCount;
        private bool _startLookDone;
        private CustomButton _actionBtn;

        #endregion


        #region FSMOverride

        public override TutorialStep StateID => TutorialStep.ResourceCollection;

        public override void Enter()
        {
            // The flag is reset so that Execute leaves the opening look alone until the coroutine
            // started below has finished again.
            _startLookDone = false;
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


            // Only the CustomButton component is disabled, and the object stays visible. Exit
            // re-enables it.
            _actionBtn = _entity.GetButtonsManager().GetButtonObj("Action").GetComponent<CustomButton>();
            _actionBtn.enabled = false;


            _playerObj = GameObject.FindGameObjectWithTag("Player");

            // This replaces the static callback, so each tutorial pickup now calls PickUp until
            // Exit swaps it back.
            PickupInteraction.OnTutorPickup = PickUp;

            // Because the minimum starts at infinity, the first pickup in range becomes the
            // closest. With no pickup in range, closestObject stays null and the camera is given
            // no look target.
            float minDis = float.PositiveInfinity;
            Transform closestObject = null;
            foreach (
                KeyValuePair<Transform, AbstractInteraction> interaction in
                AbstractInteraction.Interactions[0])
            {
                PickupInteraction pickup = interaction.Value as PickupInteraction;
                if (pickup == null)
                {
                    continue;
                }

                // The squared distance avoids a square root, and 2500 is 50 squared. A pickup 30
                // units away gives 900 and is marked. One 60 units away gives 3600 and is skipped.
                float dis = Vector3.SqrMagnitude(pickup.transform.position - _playerObj.transform.position);
                if (dis < 2500)
                {
                    // Each marker is placed 1.5 units above its pickup and parented to it, and
                    // DeleteAllTargets in Exit removes it.
                    _entity.GetTargetManager()
                        .CreateTarget(pickup.transform.position + Vector3.up * 1.5f, pickup.transform);
                    if (dis < minDis)
                    {
                        minDis = dis;
                        closestObject = pickup.transform;
                    }
                }
            }

            _playerObj.GetComponent<FPTargetFinder>().enabled = false;
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(closestObject);
            // The coroutine runs on the tutorial manager.
            _entity.StartCoroutine(SetNullTarget());
        }

        /// <summary>
        /// Waits two seconds, then drops the forced look at the closest pickup and sets
        /// _startLookDone so that Execute may take over aiming.
        /// </summary>
        private IEnumerator SetNullTarget()
        {
            yield return new WaitForSeconds(2.0f);
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
            _startLookDone = true;
        }

        public override void Execute()
        {
            if (AbstractInteraction.CurrentSelected != null &&
                AbstractInteraction.CurrentSelected is PickupInteraction)
            {
                FirstPersonControl.IsLockMove = true;
                _entity.GetButtonsManager().ActiveButtonOn("Interaction");
                // Before the opening look ends, the camera stays on the closest pickup even if
                // another one is selected.
                if (_startLookDone)
                {
                    _playerObj.GetComponent<FirstPersonControl>()
                        .SetLookAtTarget((AbstractInteraction.CurrentSelected).transform);
                }

                _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_collect_objects_use"),
                    new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0));
            }
            else
            {
                FirstPersonControl.IsLockMove = false;
                if (_startLookDone)
                {
                    _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
                }
                _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_collect_objects"),
                    new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0));
                _entity.GetButtonsManager().ActiveButtonOff();
            }

            // The counter is raised by PickUp through the pickup callback, so any count above zero
            // advances the step.
            if (UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>().GetTutorialStepCounter(StateID) > 0)
            {
                _entity.ChangeStep(TutorialStep.OpenCraftForAxe);
            }
        }

        public override void Exit()
        {
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
            _playerObj.GetComponent<FPTargetFinder>().enabled = true;
            _entity.GetGestureManager().DeleteGesture();
            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetButtonsManager().ActiveButtonOff();
            // Re-enables the Action button input that Enter disabled.
            _actionBtn.enabled = true;
            _entity.GetTutMessageManager().Hide();
            _entity.GetTargetManager().DeleteAllTargets();
            // The callback is reset to a no-op, so pickups after this step no longer raise this
            // step's counter.
            PickupInteraction.OnTutorPickup = () => { };
            FirstPersonControl.IsLockMove = false;
        }

        #endregion

        private void PickUp()
        {
            UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>().IncreaseTutorialStepCounter(StateID);
        }
    }
}
