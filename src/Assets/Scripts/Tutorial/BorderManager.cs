/*
 * Turns tutorial boundary objects on for one step and looks up a spawn point per step from a
 * serialized list of step-to-border entries. SetupBorders first disables every entry, then enables
 * all entries that match the step, so Completed leaves everything disabled.
 */
using System;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;

namespace Tutorial
{
	public class BorderManager : MonoBehaviour
	{
		[Serializable]
		private class BorderUnit
		{
			public TutorialStep Step;

			[SerializeField]
			private GameObject _borderObj;

			[SerializeField]
			private Transform _spawnPoint;

			public void ActivateBorders(bool activate)
			{
				// An entry without a border object is skipped, so it can supply just a spawn
				// point.
				if (_borderObj != null)
				{
					_borderObj.SetActive(activate);
				}
			}

			public Transform GetSpawnPoint()
			{
				return _spawnPoint;
			}
		}

		[SerializeField]
		private BorderUnit[] _borderUnits;

		public void SetupBorders(TutorialStep step)
		{
			DisableAllBorders();
			if (step == TutorialStep.Completed)
			{
				return;
			}
			for (int i = 0; i < _borderUnits.Length; i++)
			{
				BorderUnit borderUnit = _borderUnits[i];
				if (borderUnit.Step == step)
				{
					borderUnit.ActivateBorders(true);
				}
			}
		}

		public Transform GetSpawnPoint(TutorialStep step)
		{
			for (int i = 0; i < _borderUnits.Length; i++)
			{
				BorderUnit borderUnit = _borderUnits[i];
				if (borderUnit.Step == step)
				{
					return borderUnit.GetSpawnPoint();
				}
			}
			// Returns the first matching entry's spawn point, or null when no entry lists the
			// step.
			return null;
		}

		private void DisableAllBorders()
		{
			for (int i = 0; i < _borderUnits.Length; i++)
			{
				_borderUnits[i].ActivateBorders(false);
			}
		}
	}
}
