/*
 * Animates a ranged crosshair between an idle look and a locked look. While locked, Update eases
 * each part toward FinalPos and the locked colour, with alpha 1 if CanHit last got true and 0.5
 * otherwise. UnLockAim snaps the parts back to StartPos, the normal colour and identity rotation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RangeCrosshairUI : MonoBehaviour
{
	[SerializeField]
	private Color _normalColor;

	[SerializeField]
	private Color _lockedColor;

	[SerializeField]
	private List<CrosshairPart> _crossHairParts;

	private bool _isCanHit;

	private bool _isLocked;

	public void LockAim()
	{
		if (_isLocked)
		{
			return;
		}
		_isLocked = true;
	}

	public void CanHit(bool isCanHit)
	{
		_isCanHit = isCanHit;
	}

	private void Update()
	{
		if (!_isLocked)
		{
			return;
		}
		foreach (CrosshairPart crossHairPart in _crossHairParts)
		{
			// At 60 fps the factor is 10/60 ≈ 0.17, so each frame closes about a sixth of the
			// remaining gap and slows as the part nears FinalPos.
			crossHairPart.CrosshairPartTransform.anchoredPosition = Vector2.Lerp(crossHairPart.CrosshairPartTransform.anchoredPosition, crossHairPart.FinalPos, Time.deltaTime * 10f);
			crossHairPart.CrosshairImage.color = Color.Lerp(crossHairPart.CrosshairImage.color, _lockedColor, Time.deltaTime * 2f);
			crossHairPart.CrosshairImage.color = new Color(crossHairPart.CrosshairImage.color.r, crossHairPart.CrosshairImage.color.g, crossHairPart.CrosshairImage.color.b, (!_isCanHit) ? 0.5f : 1f);
		}
		transform.rotation *= Quaternion.Euler(transform.forward);
	}

	public void UnLockAim()
	{
		_isLocked = false;
		foreach (CrosshairPart crossHairPart in _crossHairParts)
		{
			crossHairPart.CrosshairPartTransform.anchoredPosition = crossHairPart.StartPos;
			crossHairPart.CrosshairImage.color = _normalColor;
		}
		transform.rotation = Quaternion.identity;
	}
}
