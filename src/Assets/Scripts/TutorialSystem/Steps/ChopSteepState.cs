/*
 * Sends the player to a tree and waits for a single chop before moving on to the war step. Enter
 * disables most buttons, including the Action button itself, and marks every chop interaction
 * within 50 units with a target 5 units above it. It draws a path to the nearest one and points
 * the camera at it for two seconds. After that, each Execute aims the camera at the selected chop
 * interaction and shows its remaining hit count. Once the OnTutorChop handler has counted a chop,
 * the step switches to War. Exit restores buttons, camera, target finding and movement, and
 * destroys the path indicator.
 */
using System.Collections;
using System.Linq;
using Core.Character.FirstPersonHands;
using Core.Interactions;
using Core.Interactions.Concrete;
using CustomInput;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using UnityEngine;

namespace Tutorial
{
    public class ChopStep : FSMState<TutorialManager, TutorialStep>
    {
        private float _chopDistance = 3f;
        /// <summary>
        /// Raised by Chop when ChopInteraction.OnTutorChop fires; a single chop ends the step.
        /// </summary>
        private int _chopCount;
        private AbstractInteraction[] _interArray;
        private GameObject _playerObj;

        /// <summary>
        /// False during the opening two-second look. While false, Execute leaves the camera target
        /// alone so that look is not overridden.
        /// </summary>
        private bool _startLookDone;

        public override TutorialStep StateID { get { return TutorialStep.Chop; } }

        private GameObject _wayNotifObj;
        private WayNotifier _wayNotif;

        private CustomButton _actionBtn;

        public override void Enter ()
        {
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
            // The Action button's component is disabled directly rather than through
            // DisableButton, and Exit re-enables it the same way.
            _actionBtn = _entity.GetButtonsManager().GetButtonObj("Action").GetComponent<CustomButton>();
            _actionBtn.enabled = false;
            _entity.GetButtonsManager().DisableButton("Raft");


            _playerObj = GameObject.FindGameObjectWithTag("Player");

            ChopInteraction.OnTutorChop += Chop;

            // Only the values of the first interaction collection are considered, and they are
            // copied into an array.
            _interArray = AbstractInteraction.Interactions[0].Select(c => c.Value).ToArray();

            // Nearest search: minDis starts at infinity, so the first chop in range always takes
            // it. For example, trees at 12 and 30 units both get targets, but the path goes to the
            // one at 12.
            var minDis = float.PositiveInfinity;
            Transform minTransform = null;
            
            for (var i = 0; i < _interArray.Length; i++)
            {
                if (_interArray[i] == null) continue;
                var dis = Vector3.Distance(_interArray[i].transform.position, _playerObj.transform.position);
                if (_interArray[i] == null || dis > 50) continue;

                var chop = _interArray[i] as ChopInteraction;
                if (chop != null)
                {
                    _entity.GetTargetManager().CreateTarget
                                        (chop.transform.position +
                                        Vector3.up*5f,
                                            chop.transform);
                    if (dis < minDis)
                    {
                        minDis = dis;
                        minTransform = chop.transform;
                    }
                }
            }

            _playerObj.GetComponent<FPTargetFinder>().enabled = false;

            InitWay(minTransform);
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(minTransform);
            _entity.StartCoroutine(SetNullTarget());

        }

        private IEnumerator SetNullTarget()
        {
            yield return new WaitForSeconds(2f);
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
            _startLookDone = true;
        }

        private void InitWay(Transform target)
        {
            _wayNotifObj = MonoBehaviour.Instantiate(Resources.Load<GameObject>("WayNotifier"));
            _wayNotif = _wayNotifObj.GetComponent<WayNotifier>();
            _wayNotif.ShowWay(_playerObj.transform.position, target.position, 3, 10, true);
        }

        /// <summary>
        /// The joystick is set visible on every Execute, whatever else has toggled it.
        /// </summary>
        public override void Execute()
        {
            _entity.GetButtonsManager().SetActiveOfButton("Joystick", true);

            if (AbstractInteraction.CurrentSelected != null && AbstractInteraction.CurrentSelected is ChopInteraction)
            {
                if (_startLookDone)
                {
                    _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget((AbstractInteraction.CurrentSelected as ChopInteraction).LookAtTarget);
                }

                _entity.GetButtonsManager().ActiveButtonOn("Interaction");

                // The localized text is a format string; the selected object's remaining chop
                // count fills its placeholder.
                _entity.GetTutMessageManager().Show(string.Format(GameLocalization.Localize("tutorial_hit_it"), (AbstractInteraction.CurrentSelected.GetComponent<Core.Environments.InteractableIslandObject>().GetRemainingChopCount())),
                                                    new Vector3(Screen.width * 0.5f,
                                                    Screen.height * 0.7f, 0));
            }
            else
            {
                if (_startLookDone)
                {
                    _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
                }
                
                _entity.GetButtonsManager().ActiveButtonOff();

                _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_chop_tree"),
                                                    new Vector3(Screen.width * 0.5f,
                                                                Screen.height * 0.7f, 0));
            }

            // Checked after the UI update, so the hint is still shown once before the step
            // changes.
            if (_chopCount >= 1)
            {
                _entity.ChangeStep(TutorialStep.War);
            }
        }

        public override void Exit()
        {
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
            _playerObj.GetComponent<FPTargetFinder>().enabled = true;
            _entity.GetTutMessageManager().Hide();
            _entity.GetGestureManager().DeleteGesture();
            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetButtonsManager().ActiveButtonOff();
            _actionBtn.enabled = true;
            _entity.GetTargetManager().DeleteAllTargets();
            _entity.GetButtonsManager().SetActiveOfButton("Joystick", true);

            ChopInteraction.OnTutorChop -= Chop;

            FirstPersonControl.IsLockMove = false;

            GameObject.Destroy (_wayNotifObj);
        }

        private void Chop()
        {
            _chopCount++;
        }
    }
}
