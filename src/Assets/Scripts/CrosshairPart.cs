/*
 * Serializable data for one crosshair piece: its UI transform, image, and idle and locked
 * positions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
internal class CrosshairPart
{
	public string Name;

	public RectTransform CrosshairPartTransform;

	public Image CrosshairImage;

	public Vector2 StartPos;

	public Vector2 FinalPos;
}
