/*
 * Handles the Sit button for the player's FirstPersonControl and swaps the sit and stand icons to
 * match the current move style. A coroutine started in OnEnable polls each frame for the object
 * tagged Player until it finds one with that component, and until then Update does nothing.
 */
using System.Collections;
using Core.Character.FirstPersonHands;
using CustomInput;
using UnityEngine;

public class SitStandButton : MonoBehaviour
{
	[SerializeField]
	private GameObject _sit;

	[SerializeField]
	private GameObject _stand;

	private FirstPersonControl _firstPersonControl;

	private IEnumerator FindPlayer()
	{
		while (_firstPersonControl == null)
		{
			yield return null;
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player != null)
			{
				_firstPersonControl = player.GetComponent<FirstPersonControl>();
			}
		}
	}

	private void OnEnable()
	{
		if (_firstPersonControl == null)
		{
			StartCoroutine(FindPlayer());
		}
	}

	private void Update()
	{
		if (_firstPersonControl == null)
		{
			return;
		}
		if (CustomButton.AllButtons["Sit"].GetButtonUp())
		{
			// On release, Walk or Crouch switches to Run and Run switches to Crouch, so pressing
			// the button never produces Walk.
			switch (_firstPersonControl.CurrentMoveStyle)
			{
			case FirstPersonControl.MoveStyle.Walk:
			case FirstPersonControl.MoveStyle.Crouch:
				_firstPersonControl.SetMoveStyle(FirstPersonControl.MoveStyle.Run);
				break;
			case FirstPersonControl.MoveStyle.Run:
				_firstPersonControl.SetMoveStyle(FirstPersonControl.MoveStyle.Crouch);
				break;
			}
		}
		switch (_firstPersonControl.CurrentMoveStyle)
		{
		case FirstPersonControl.MoveStyle.Walk:
		case FirstPersonControl.MoveStyle.Crouch:
			_sit.SetActive(false);
			_stand.SetActive(true);
			break;
		case FirstPersonControl.MoveStyle.Run:
			_sit.SetActive(true);
			_stand.SetActive(false);
			break;
		}
	}
}
