/*
 * Tutorial state that guides the player through building a wooden box. Enter disables most HUD
 * buttons, turns off the player's target finder, locks movement, gives one furniture_box_wood if
 * the inventory has none, and counts builds through FurnUnit.OnTutorBuild. Each Execute reads the
 * building UI state and moves a modal blocker's hole over the next control to press: the build
 * button, then the furniture tab, the box entry, the accept button and finally the close button.
 * Exit reverses these changes, including unsubscribing AddCount and unlocking movement.
 */
using ConcreteSharedLogic.src;
using Core.Building;
using Core.Character.FirstPersonHands;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using UnityEngine;
using UnityEngine.UI;

namespace Tutorial
{
	public class BuildChestStep : FSMState<TutorialManager, TutorialStep>
	{
		private GameObject _playerObj;

		private GameObject _buildingPlaceObj;

		private Toggle _boxToggle;

		private RectTransform _boxRectTrans;

		private Toggle _furnCategoryToggle;

		private FirstPersonControl _playerInput;

		public override TutorialStep StateID
		{
			get
			{
				return TutorialStep.BuildChest;
			}
		}

		public override void Enter()
		{
			_entity.GetButtonsManager().DisableButton("Sneak");
			_entity.GetButtonsManager().DisableButton("Auto");
			_entity.GetButtonsManager().DisableButton("Inventory");
			_entity.GetButtonsManager().DisableButton("Craft");
			_entity.GetButtonsManager().DisableButton("Shop");
			_entity.GetButtonsManager().DisableButton("Aiming");
			_entity.GetButtonsManager().DisableButton("FastSlot");
			_entity.GetButtonsManager().DisableButton("Quest");
			_entity.GetButtonsManager().DisableButton("QuestPanel");
			_entity.GetButtonsManager().DisableButton("Raft");
			_playerObj = GameObject.FindGameObjectWithTag("Player");
			_buildingPlaceObj = _entity.GetTargetManager().GetTargetObj("BuildingPlace_Chest");
			_playerObj.GetComponent<FPTargetFinder>().enabled = false;
			_playerInput = _playerObj.GetComponent<FirstPersonControl>();
			// Adds one box only when the player has none, so the count is at least 1 afterwards.
			if (UnitySharedLogic.Instance.SharedLogic.Get<ConcreteSharedLogic.src.Modules.PlayerInventoryModule>().Count("furniture_box_wood") <= 0)
			{
				UnitySharedLogic.Instance.SharedLogic.Get<ConcreteSharedLogic.src.Modules.PlayerInventoryModule>().Add("furniture_box_wood", 1);
			}
			FurnUnit.OnTutorBuild += AddCount;
			_entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_get_to_building_site"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f));
			// This is a static flag, so movement stays locked everywhere until Exit resets it.
			FirstPersonControl.IsLockMove = true;
		}

		public override void Execute()
		{
			// The step ends only when at least one build has been counted and the building UI is
			// hidden again; opening and closing the UI without building keeps the step running.
			if (_entity.GetBuildingShower().GetBuildingUIState() == BuildingUIState.Hide && UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>().GetTutorialStepCounter(StateID) >= 1)
			{
				_entity.ChangeStep(TutorialStep.AutoHarvest);
				return;
			}
			else if (_entity.GetBuildingShower().GetBuildingUIState() == BuildingUIState.Show)
			{
				SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole(_entity.FurnRect);
				// The box entry is found lazily. The furniture list's content holder needs at
				// least two children before its second child (index 1) is taken as the box. Until
				// then the method returns early, which also skips showing the blocker for that
				// frame.
				if (_boxRectTrans == null)
				{
					if (_entity.FurnScrollViewRect.GetChild(1).GetChild(0).childCount < 2)
					{
						return;
					}
					_boxRectTrans = _entity.FurnScrollViewRect.GetChild(1).GetChild(0).GetChild(1)
						.GetComponent<RectTransform>();
					_boxToggle = _boxRectTrans.GetComponentInChildren<Toggle>();
					_furnCategoryToggle = _entity.FurnRect.GetComponentInChildren<Toggle>(true);
					return;
				}
				else
				{
					// The checks run in order each frame, so once a build is counted the
					// close-button message and hole are set last, after the box and accept ones.
					if (_furnCategoryToggle.isOn)
					{
						_entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_building_furniture_choose"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f));
						SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole(_boxRectTrans);
						if (_boxToggle.isOn)
						{
							_entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_box_building"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f));
							SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole(_entity.AccessBuildButtonRect);
							// Passes the building-place target to the player's look-at logic while
							// the box is selected; Exit passes null.
							_playerInput.SetLookAtTarget(_buildingPlaceObj.transform);
						}
					}
					if (UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>().GetTutorialStepCounter(StateID) >= 1)
					{
						_entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_close_building_box"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f));
						SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole(_entity.CloseBuildButtonRect);
					}
				}
			}
			else
			{
				_entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_building_furniture_tab"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f));
				SimpleUI.SimpleUI.Instance.GetOrCreate<ModalBlockerUI>().ActivateHole(_entity.BuildButtonRect);
			}
			// This line is reached on every path that did not return early, so the blocker is
			// shown each frame with the hole set above.
			SimpleUI.SimpleUI.Instance.Show<ModalBlockerUI>();
		}

		public override void Exit()
		{
			_entity.GetGestureManager().DeleteGesture();
			_entity.GetButtonsManager().SetToStartingStateAllButtons();
			_entity.GetButtonsManager().ActiveButtonOff();
			_entity.GetTargetManager().DeleteAllTargets();
			SimpleUI.SimpleUI.Instance.Hide<ModalBlockerUI>();
			_playerInput.SetLookAtTarget(null);
			_playerObj.GetComponent<FPTargetFinder>().enabled = true;
			_entity.GetTutMessageManager().Hide();
			FurnUnit.OnTutorBuild -= AddCount;
			// Passing Completed disables every border without enabling any.
			_entity.GetBorderManager().SetupBorders(TutorialStep.Completed);
			FirstPersonControl.IsLockMove = false;
		}

		private void AddCount()
		{
			UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>().IncreaseTutorialStepCounter(StateID);
		}
	}
}
