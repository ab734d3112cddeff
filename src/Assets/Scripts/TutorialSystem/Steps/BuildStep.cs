/*
 * Guides the player to a building site, through placing four buildings, and then on to crafting a
 * box. Enter disables most HUD buttons and subscribes AddCount to the tutorial build event. It
 * spawns a path indicator toward site 0, marks the site with a target 4 units above it, and turns
 * the camera toward it for two seconds. Once the player is within 1.5 units, each Execute pins
 * them there and walks the build UI: open the panel, select the highlighted entry, then press
 * build while the camera aims at the place chosen by the shared build counter. Exit undoes the
 * subscription, the camera and movement locks, and the path indicator.
 */
using System.Collections;
using System.Linq;
using ConcreteSharedLogic.src;
using Core.Character.FirstPersonHands;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using UnityEngine;
using UnityEngine.UI;

namespace Tutorial
{
    public class BuildStep : FSMState<TutorialManager, TutorialStep>
    {
        private GameObject _playerObj;
        private GameObject _buildingPlaceObj;
        private GameObject _wayNotifObj;
        private WayNotifier _wayNotif;

        /// <summary>
        /// Toggle and rect of the list entry the player must select. Both stay null until the
        /// building list has more than one child. Execute treats a null _foundRectTrans as meaning
        /// the lookup has not happened yet.
        /// </summary>
        private Toggle _foundToggle;
        private RectTransform _foundRectTrans;

        private FirstPersonControl _playerInput;
        private ConcreteSharedLogic.src.Modules.PlayerInventoryModule _playerInventoryModule;

        /// <summary>
        /// Places the camera is turned to in turn, chosen by the build counter. They are fetched in
        /// Enter from the targets BuildingPlace_1 to BuildingPlace_4.
        /// </summary>
        private Transform _firstPlace, _secondPlace,
            _thirdPlace, _fourthPlace;

        public override TutorialStep StateID { get { return TutorialStep.Build; } }
        
        public override void Enter()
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
            _entity.GetButtonsManager().DisableButton("Raft");

            // Every tutorial build raises the shared step counter through AddCount. Exit removes
            // the handler, so each Enter/Exit pair adds and removes exactly one subscription.
            Core.Building.BuildUnit.OnTutorBuild += AddCount;

            _playerObj = GameObject.FindGameObjectWithTag("Player");
            _buildingPlaceObj = _entity.GetTargetManager().GetTargetObj("BuildingPlace_0");

            _wayNotifObj = MonoBehaviour.Instantiate(Resources.Load<GameObject>("WayNotifier"));
            _wayNotif = _wayNotifObj.GetComponent<WayNotifier>();
            _wayNotif.ShowWay(_playerObj.transform.position, _buildingPlaceObj.transform.position, 3, 10, true);
            // Target finding stays off for the whole step and is switched back on in Exit.
            _playerObj.GetComponent<FPTargetFinder>().enabled = false;
            
            _playerInput = _playerObj.GetComponent<FirstPersonControl> ();

            _entity.GetTargetManager().CreateTarget
                                       (_buildingPlaceObj.transform.position +
                                       Vector3.up*4f,
                                        _buildingPlaceObj.transform);

            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_get_to_building_site"),
                                                new Vector3(Screen.width * 0.5f,
                                                Screen.height * 0.7f, 0));
            
            _playerInput.SetLookAtTarget(_buildingPlaceObj.transform);
            // Releases the look-at set just above after two seconds, so the player can look around
            // again.
            _entity.StartCoroutine(SetNullTarget());

            _playerInventoryModule = UnitySharedLogic.Instance.SharedLogic.Get<ConcreteSharedLogic.src.Modules.PlayerInventoryModule>();

            _firstPlace = _entity.GetTargetManager().GetTargetObj("BuildingPlace_1").transform;
            _secondPlace = _entity.GetTargetManager().GetTargetObj("BuildingPlace_2").transform;
            _thirdPlace = _entity.GetTargetManager().GetTargetObj("BuildingPlace_3").transform;
            _fourthPlace = _entity.GetTargetManager().GetTargetObj("BuildingPlace_4").transform;

        }
        private IEnumerator SetNullTarget()
        {
            yield return new WaitForSeconds(2f);
            _playerObj.GetComponent<FirstPersonControl>().SetLookAtTarget(null);
        }

        public override void Execute()
        {
            // Finish condition: at least four builds counted and the build panel hidden. The
            // player is snapped onto the site before switching, so the next step starts from
            // there.
            if (_entity.GetBuildingShower().GetBuildingUIState() == BuildingUIState.Hide && UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>().GetTutorialStepCounter(StateID) >= 4)
            {
                _playerObj.transform.position = _buildingPlaceObj.transform.position;
                _entity.ChangeStep(TutorialStep.OpenCraftForBox);
                return;
            }

            // Within 1.5 units the player is locked and held on the site. Farther away, the else
            // branch releases the lock and hides the blocker.
            if (Vector3.Distance(_playerObj.transform.position,
                                 _buildingPlaceObj.transform.position) < 1.5f)
            {
                FirstPersonControl.IsLockMove = true;

                _playerObj.transform.position = _buildingPlaceObj.transform.position;

                // Guarantees enough wood to build. With zero it adds exactly one; with any
                // positive amount it adds nothing.
                if (_playerInventoryModule.Count("res_wood") < 1)
                {
                    _playerInventoryModule.Add("res_wood", 1);
                }

                _entity.GetButtonsManager().EnableButton("Build");
                _entity.GetTargetManager().DeleteAllTargets();
                
                if (_entity.GetBuildingShower().GetBuildingUIState() == BuildingUIState.Show)
                {
                    if (_foundRectTrans == null)
                    {
                        _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_found_building"),
                                                            new Vector3(Screen.width * 0.5f,
                                                            Screen.height * 0.7f, 0));
                        // The list may not be filled yet. With one child or none, the method
                        // returns and retries on the next Execute, leaving _foundRectTrans null.
                        if (_entity.BuildingScrollViewRect.GetChild(0).GetChild(0).childCount <= 1)
                        {
                            return;
                        }
                        // The entry at child index 1 of the list content is the one the player is
                        // told to select.
                        _foundRectTrans = _entity.BuildingScrollViewRect.GetChild(0).GetChild(0).GetChild(1).GetComponent<RectTransform>();
                        _foundToggle = _foundRectTrans.GetComponentInChildren<Toggle>();
                    }
                    else
                    {
                        // Until that entry is toggled on, the blocker leaves a hole only over it.
                        if (!_foundToggle.isOn)
                        {
                            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_found_building"),
                                                                new Vector3(Screen.width * 0.5f,
                                                                Screen.height * 0.7f, 0));
                            SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole(_foundRectTrans);
                            SimpleUI.SimpleUI.Instance.Show<ModalBlockerUI>();
                        }
                        else
                        {
                            // The counter holds how many buildings were placed: 0 aims at
                            // _firstPlace, 1 at _fourthPlace, 2 at _thirdPlace and 3 at
                            // _secondPlace. The places are therefore visited in the order 1, 4, 3,
                            // 2.
                            var lastBuild = UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>().GetTutorialStepCounter(StateID);
                            if (lastBuild == 0)
                            {
                                _playerInput.SetLookAtTarget(_firstPlace);
                            }
                            else if (lastBuild == 1)
                            {
                                _playerInput.SetLookAtTarget(_fourthPlace);
                            }
                            else if (lastBuild == 2)
                            {
                                _playerInput.SetLookAtTarget(_thirdPlace);
                            }
                            else if (lastBuild == 3)
                            {
                                _playerInput.SetLookAtTarget(_secondPlace);
                            }
                            // Opens a hole over the build-confirm button. At counter 4 this hole
                            // is replaced just below by one over the close button, and pressing it
                            // satisfies the finish check at the top.
                            SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole(_entity.AccessBuildButtonRect);
                            SimpleUI.SimpleUI.Instance.Show<ModalBlockerUI>();
                            if (lastBuild == 4)
                            {
                                _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_close_building"),
                                                                    new Vector3(Screen.width * 0.5f,
                                                                    Screen.height * 0.7f, 0));
                                SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole(_entity.CloseBuildButtonRect);
                                SimpleUI.SimpleUI.Instance.Show<ModalBlockerUI>();
                            }
                        }
                    }
                }
                else
                {
                    // Panel not open yet: only the button that opens it is reachable.
                    _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_open_building"),
                                                        new Vector3(Screen.width * 0.5f,
                                                        Screen.height * 0.7f, 0));
                    SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole(_entity.BuildButtonRect);
                    SimpleUI.SimpleUI.Instance.Show<ModalBlockerUI>();
                }
            }
            else
            {
                FirstPersonControl.IsLockMove = false;
                SimpleUI.SimpleUI.Instance.Hide<ModalBlockerUI>();
            }
        }

        /// <summary>
        /// Handler for BuildUnit.OnTutorBuild. The count is kept in TutorialModule under this
        /// step's ID, not in this object, and Execute reads it from there.
        /// </summary>
        private void AddCount()
        {
            UnitySharedLogic.Instance.SharedLogic
                .Get<TutorialModule>().IncreaseTutorialStepCounter(StateID);
        }

        /// <summary>
        /// Mirrors Enter: restores the buttons, unsubscribes, frees the camera, re-enables target
        /// finding, destroys the path indicator and unlocks movement.
        /// </summary>
        public override void Exit()
        {
            _entity.GetGestureManager().DeleteGesture();
            _entity.GetButtonsManager().SetToStartingStateAllButtons();
            _entity.GetButtonsManager().ActiveButtonOff();
            _entity.GetTargetManager().DeleteAllTargets();

            Core.Building.BuildUnit.OnTutorBuild -= AddCount;

            _playerInput.SetLookAtTarget(null);
            _playerObj.GetComponent<FPTargetFinder>().enabled = true;
            GameObject.Destroy (_wayNotifObj);
            FirstPersonControl.IsLockMove = false;
        }
    }
}
