/*
 * Tutorial state for automatic harvesting. Enter finds the player's auto-harvester, including an
 * inactive one, and routes chop and pickup events to a shared step counter. While the harvester is
 * off, Execute highlights the AutoBody button and shows a start prompt. Once it is on, Execute
 * shows the closing message and advances to Completed on the AutoHarvest button or on stick input
 * beyond 0.1. Three counted chops or pickups end the step instead and disable the harvester. Exit
 * clears the highlight and message and swaps both callbacks for empty delegates.
 */
using ConcreteSharedLogic.src;
using Core.Character.InputSpace;
using Core.Interactions.Concrete;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using UnityEngine;

namespace Tutorial
{
	public class AutoHarvStep : FSMState<TutorialManager, TutorialStep>
	{
		private PlayerAutoHarvester _playerHarvester;

		/// <summary>
		/// Guards Deactivate so the harvester is disabled and the step changed only once, even if
		/// Execute runs again.
		/// </summary>
		private bool _isDeactivated;

		public override TutorialStep StateID
		{
			get
			{
				return TutorialStep.AutoHarvest;
			}
		}

		public override void Enter()
		{
			GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
			_playerHarvester = playerObj.GetComponentInChildren<PlayerAutoHarvester>(true);
			ChopInteraction.OnTutorChop = AddCount;
			PickupInteraction.OnTutorPickup = AddCount;
		}

		public override void Execute()
		{
			if (UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>().GetTutorialStepCounter(StateID) >= 3)
			{
				if (!_isDeactivated)
				{
					Deactivate();
				}
			}
			else if (_playerHarvester.enabled)
			{
				_entity.GetButtonsManager().ActiveButtonOff();
				_entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_autoharvest_end"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f));
				if (CustomInput.CustomButton.AllButtons["AutoHarvest"].GetButtonUp() || Mathf.Abs(CustomInput.CustomAxis.AllAxis["Horizontal"].GetAxisValue()) > 0.1f || Mathf.Abs(CustomInput.CustomAxis.AllAxis["Vertical"].GetAxisValue()) > 0.1f)
				{
					_entity.ChangeStep(TutorialStep.Completed);
				}
			}
			else
			{
				_entity.GetButtonsManager().ActiveButtonOn("AutoBody");
				_entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_autoharvest_start"), new Vector3(Screen.width * 0.5f, Screen.height * 0.7f));
			}
		}

		private void Deactivate()
		{
			_isDeactivated = true;
			_playerHarvester.enabled = false;
			_entity.ChangeStep(TutorialStep.Completed);
		}

		private void AddCount()
		{
			UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>().IncreaseTutorialStepCounter(StateID);
		}

		public override void Exit()
		{
			_entity.GetButtonsManager().ActiveButtonOff();
			_entity.GetTutMessageManager().Hide();
			ChopInteraction.OnTutorChop = delegate
			{
			};
			PickupInteraction.OnTutorPickup = delegate
			{
			};
		}
	}
}
