/*
 * Scrolls a dropdown's option list one frame after Start so that the selected option is in view.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectMover : MonoBehaviour
{
	private ScrollRect _scrollRect;

	private int _value;

	private int _maxValue;

	private void Start()
	{
		_scrollRect = GetComponent<ScrollRect>();
		Dropdown dropdown = GetComponentInParent<Dropdown>();
		_value = dropdown.value;
		_maxValue = dropdown.options.Count;
		StartCoroutine(ScrollAfterFrame(1));
	}

	private IEnumerator ScrollAfterFrame(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			yield return null;
		}
		if (_maxValue > 0)
		{
			// Normalized position 1 is the top; for example, value 2 of 8 options gives 1 - 2/8 =
			// 0.75.
			_scrollRect.verticalNormalizedPosition = 1f - (float)_value / (float)_maxValue;
		}
	}
}
