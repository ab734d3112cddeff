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
		_selfTrans = base.transform;
	}

	private void Update()
	{
		Vector2 zero = Vector2.zero;
		Vector3 v = (Time.deltaTime > 0f) ? ((_selfTrans.position - _oldPos) / Time.deltaTime) : Vector3.zero;
		Vector3 vector = _selfTrans.InverseTransformDirection(v);
		_oldPos = _selfTrans.position;
		zero.x = vector.x;
		zero.y = vector.z;
		zero /= _speed;
		Debug.Log(zero);
		for (int i = 0; i < _charMovers.Length; i++)
		{
			_charMovers[i].SetMoveInputs(zero, _selfTrans.position + _selfTrans.forward * 10f + Vector3.up, true);
		}
		for (int j = 0; j < _anims.Length; j++)
		{
			_anims[j].SetFloat(AnimatorHashes.MoveSpeed, _speed);
		}
		_selfTrans.position += _selfTrans.forward * _speed * Time.deltaTime * Input.GetAxis("Vertical");
		_selfTrans.position += _selfTrans.right * _speed * Time.deltaTime * Input.GetAxis("Horizontal");
	}
}
