/*
 * A fish that races the player. During GAME, each frame it picks a point 2 units ahead, kept
 * between the ceiling and floor found by raycasts, and steers toward it at a speed set by its lead
 * over the player, while its z rotation eases toward the heading. Init sets the first waypoint,
 * angle and boost budget. playerTrans must be assigned before the first GAME-state Update, which
 * reads it with no check.
 */
using UnityEngine;

namespace MainGame
{
public class GameRaceFish : MonoBehaviour
{
	public EChestType chestType;

	public LayerMask _upMask;
	public LayerMask _downMask;

	private bool _isFast;
	public bool isFast
	{
		get
		{
			return _isFast;
		}
	}

	[HideInInspector]
	public Transform playerTrans;

	public GameObject emoji;
	public float emojiDistanceMin = 2f;
	public float emojiDistanceMax = 3f;

	private Vector3 _velocity;
	private float _speed;
	private float _zAngle;
	private float _angleVelocity;

	private Vector3 _targetPoint;

	private float _fastTime;
	public float fastTime = 2f;
	private const float X_CHECK_DISTANCE = 2f;
	private const float Y_CHECK_DISTANCE = 3f;

	// Update is called once per frame
	private void Update()
	{
		if (GameManager.instance.eState != EGameState.GAME)
		{
			return;
		}

		// Hysteresis: fast mode (speed 15) starts when the fish is more than 5 behind the player
		// and lasts until it is more than 10 ahead, then speed falls back to 6. Example: fish at
		// x=0 and player at x=6 turns fast mode on.
		if (transform.position.x < playerTrans.position.x - 5 && !_isFast)
		{
			_isFast = true;
		}
		else if (transform.position.x > playerTrans.position.x + 10 && _isFast)
		{
			_isFast = false;
		}

		_CalcWayPoint();

		Vector3 toVec = _targetPoint - transform.position;
		_speed = _isFast ? 15f : 6f;
		
		float speedFactor = 1f;
		// When the fish is less than 2 ahead, or behind, it gets a 1.2 boost until the fastTime
		// budget (2s by default) runs out; when it is more than 5 ahead it slows to 0.8, so 6
		// becomes 4.8.
		if(transform.position.x - playerTrans.position.x < 2f && _fastTime > 0)
		{
			_fastTime -= Time.deltaTime;
			speedFactor = 1.2f;
		}
		else if (transform.position.x - playerTrans.position.x > 5f)
		{
			speedFactor = 0.8f;
		}

		_velocity = toVec.normalized * _speed * speedFactor;

		Vector3 willPos = transform.position + _velocity * Time.deltaTime;

		// Heading in degrees from +X; a velocity of (1,1) gives 45.
		float inst = Vector2.SignedAngle(Vector2.right, _velocity);
		// The facing angle is smoothed over about 0.1s, the short way round, to avoid snapping
		// when the direction changes.
		_zAngle = Mathf.SmoothDampAngle(_zAngle, inst, ref _angleVelocity, 0.1f);
		Quaternion rot = Quaternion.Euler(0, 0, _zAngle);


		transform.SetPositionAndRotation(willPos, rot);
	}

	public void Init()
	{
		_CalcWayPoint();
		_zAngle = transform.rotation.eulerAngles.z;
		_angleVelocity = 0;
		_fastTime = fastTime;
		_isFast = false;
		_velocity = new Vector3(5, 0, 0);
	}

	private void _CalcWayPoint()
	{
		float upHeight = _GetUpPoint();
		float downHeight = _GetDownPoint();

		_targetPoint = transform.position + new Vector3(X_CHECK_DISTANCE, 0, 0);
		// Example with ceiling 10 and floor 2: the limits are 7 and 5, so y=8 is clamped to 7 and
		// y=3 is raised to 5. The centering branch is reached only when the gap is under 6, as
		// with ceiling 6 and floor 2, where y in (3,5) becomes 4.
		if(_targetPoint.y > (upHeight - Y_CHECK_DISTANCE)
			&& _targetPoint.y < (downHeight + Y_CHECK_DISTANCE))
		{
			_targetPoint.y = (upHeight + downHeight) / 2f;
		}
		else if(_targetPoint.y > (upHeight - Y_CHECK_DISTANCE))
		{
			_targetPoint.y = upHeight - Y_CHECK_DISTANCE;
		}
		else if(_targetPoint.y < (downHeight + Y_CHECK_DISTANCE))
		{
			_targetPoint.y = downHeight + Y_CHECK_DISTANCE;
		}
	}

	public float _GetUpPoint()
	{
		Vector3 pos = transform.position + new Vector3(X_CHECK_DISTANCE, 0, 0);
		RaycastHit2D upHit = Physics2D.Raycast(pos, Vector3.up, 100, _upMask);
		return upHit.point.y;
	}

	public float _GetDownPoint()
	{
		// Starting 50 units up lets the 100-unit downward ray reach as far as 50 below the fish.
		Vector3 pos = transform.position + new Vector3(X_CHECK_DISTANCE, 50, 0);
		RaycastHit2D downHit = Physics2D.Raycast(pos, Vector3.down, 100, _downMask);
		return downHit.point.y;
	}
}
}
