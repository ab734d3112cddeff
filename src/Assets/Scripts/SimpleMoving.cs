/*
 * Moves this object with the Vertical and Horizontal axes at _speed units per second. It passes
 * its measured local velocity to every child CharacterMover and Animator. Velocity comes from the
 * position change since the previous frame and is taken before this frame's move is applied.
 */
using Core.Character;
using Core.Character.FirstPersonHands;
using UnityEngine;

public class SimpleMoving : MonoBehaviour
{
	private CharacterMover[] _charMovers;

	private Animator[] _anims;

	[SerializeField]
	private float _speed = 3f;

	private Transform _selfTrans;

	private Vector3 _oldPos;

	private void Start()
	{
		_charMovers = GetComponentsInChildren<CharacterMover>();
		_anims = GetComponentsInChildren<Animator>();
		_selfTrans = transform;
	}

	private void Update()
	{
		Vector2 moveInput = Vector2.zero;
		Vector3 velocity = (Time.deltaTime > 0f) ? ((_selfTrans.position - _oldPos) / Time.deltaTime) : Vector3.zero;
		Vector3 localVelocity = _selfTrans.InverseTransformDirection(velocity);
		_oldPos = _selfTrans.position;
		moveInput.x = localVelocity.x;
		moveInput.y = localVelocity.z;
		// For example, moving forward at 3 units per second with _speed 3 gives an input of (0,
		// 1).
		moveInput /= _speed;
		Debug.Log(moveInput);
		for (int i = 0; i < _charMovers.Length; i++)
		{
			_charMovers[i].SetMoveInputs(moveInput, _selfTrans.position + _selfTrans.forward * 10f + Vector3.up, true);
		}
		for (int j = 0; j < _anims.Length; j++)
		{
			_anims[j].SetFloat(AnimatorHashes.MoveSpeed, _speed);
		}
		_selfTrans.position += _selfTrans.forward * _speed * Time.deltaTime * Input.GetAxis("Vertical");
		_selfTrans.position += _selfTrans.right * _speed * Time.deltaTime * Input.GetAxis("Horizontal");
	}
}
