/*
 * A coin or energy pickup, by coinType, that Init centers vertically between the nearest colliders
 * above and below, that bobs up and down while the game state is GAME, and that homes in on
 * targetPlayer once the player is within 2 units horizontally and 8 vertically. Init has to run
 * after the object is placed, because its raycasts start from the current position. OnDisable
 * clears the homing flag, so a reused object starts idle.
 */
using UnityEngine;
using MainGame;

public class GameCoin : MonoBehaviour
{
	public enum ECoinType
	{
		COIN,
		ENERGY
	}	
	
	public ECoinType coinType;
	public int value;

	[SerializeField] private LayerMask _upLayer;
	[SerializeField] private LayerMask _downLayer;

	[HideInInspector]
	public Transform targetPlayer;
	public Transform _view;
	private const float CHECK_DISTANCE_Y = 8f;
	private const float CHECK_DISTANCE_X = 2f;
	private const float SMOOTH_TIME = 0.4f;

	private float _smoothTime;
	private bool _isAutoGoing;
	private Vector3 _velocity;

	private bool _isUp;
	private float _continueTime;
	private float _rotateSpeed = 150f;
	private float _floatSpeed = 1f;


	// Use this for initialization
	public void Init()
	{
		_isAutoGoing = false;
		_isUp = true;
		_continueTime = 0;
		_InitPos();
	}

	private void _InitPos()
	{
		float upHeight = _GetRaycastHeight(Vector2.up, _upLayer);
		float downHeight = _GetRaycastHeight(Vector2.down, _downLayer);

		var pos = transform.position;
		// Example: ceiling hit at y=10 and floor hit at y=2 give y=6; a missed ray returns the
		// coin's own y, so a single miss only pulls it halfway toward the surface that was found.
		pos.y = (upHeight + downHeight) / 2f;

		transform.position = pos;
	}

	private float _GetRaycastHeight(Vector2 checkDir, LayerMask mask)
	{
		RaycastHit2D hit = Physics2D.Raycast(transform.position, checkDir, 1000, mask);
		if (hit.transform != null)
		{
			return hit.point.y;
		}
		return transform.position.y;
	}

	// Update is called once per frame
	void Update()
	{
		if (targetPlayer == null)
		{
			return;
		}

		// Once homing starts it goes on whatever the game state, since the GAME check sits only in
		// the idle branch.
		if (_isAutoGoing)
		{
			transform.position = Vector3.SmoothDamp(transform.position, targetPlayer.position, ref _velocity, _smoothTime);
			// The smooth time falls from 0.4 by one frame's time each frame and is held at 0, so
			// the pull gets tighter and catches up within about 0.4s.
			_smoothTime -= Time.deltaTime;
			if (_smoothTime < 0)
			{
				_smoothTime = 0;
			}
		}
		else
		{
			if (GameManager.instance.eState != EGameState.GAME)
			{
				return;
			}

			var diff = (targetPlayer.position - transform.position);
			if (Mathf.Abs(diff.y) < CHECK_DISTANCE_Y && Mathf.Abs(diff.x) < CHECK_DISTANCE_X)
			{
				_isAutoGoing = true;
				_smoothTime = SMOOTH_TIME;
				_velocity = Vector3.zero;
			}

			if (_isUp)
			{
				transform.position += Vector3.up * Time.deltaTime * _floatSpeed;
			}
			else
			{
				transform.position += Vector3.down * Time.deltaTime * _floatSpeed;
			}

			_continueTime += Time.deltaTime;
			// Flips every second, so at a speed of 1 the coin drifts about 1 unit up and then 1
			// unit down.
			if (_continueTime > 1)
			{
				_isUp = !_isUp;
				_continueTime = 0;
			}
		}
	}

	private void OnDisable()
	{
		_isAutoGoing = false;
	}
}
