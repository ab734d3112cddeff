/*
 * Shows one tutorial gesture hint at a time. CreateGesture destroys any current hint, instantiates
 * the prefab for the requested type and places it at the given local position. IsGestureOnScene
 * reports whether a hint is present.
 */
using UnityEngine;

namespace Tutorial
{
	public class GestureManager : MonoBehaviour
	{
		public enum GestureType
		{
			Swipe,
			Move,
			Button
		}

		[SerializeField]
		private GameObject _swipeGesturePref;

		[SerializeField]
		private GameObject _moveGesturePref;

		[SerializeField]
		private GameObject _buttonGesturePref;

		private GameObject _actualGesture;

		public void CreateGesture(GestureType type, Vector3 localPosition)
		{
			DeleteGesture();
			switch (type)
			{
			case GestureType.Swipe:
				_actualGesture = Instantiate(_swipeGesturePref);
				break;
			case GestureType.Move:
				_actualGesture = Instantiate(_moveGesturePref);
				break;
			case GestureType.Button:
				_actualGesture = Instantiate(_buttonGesturePref);
				break;
			}
			// SetParent keeps the world position by default, so localPosition is assigned
			// afterwards to place the hint relative to this object.
			_actualGesture.transform.SetParent(transform);
			_actualGesture.transform.localPosition = localPosition;
		}

		public void DeleteGesture()
		{
			if (_actualGesture != null)
			{
				Destroy(_actualGesture);
			}
		}

		public bool IsGestureOnScene()
		{
			return _actualGesture != null;
		}
	}
}
