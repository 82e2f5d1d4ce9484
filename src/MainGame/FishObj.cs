using UnityEngine;

namespace MainGame
{
	/// <summary>
	/// A small fish near the floor: it swims slowly and darts ahead once the player comes close.
	/// </summary>
	public class FishObj : MonoBehaviour
	{
		[HideInInspector]
		public Transform _playerObj;

		public float speed = 0.5f;
		public float fleeSpeed = 4f;
		public float fleeDistance = 3f;

		bool _isFleeing;

		public void Init()
		{
			_isFleeing = false;
		}

		void Update()
		{
			if(!_isFleeing && Mathf.Abs(_playerObj.position.x - transform.position.x) < fleeDistance) {
				_isFleeing = true;
			}
			transform.position += Vector3.right * (_isFleeing ? fleeSpeed : speed) * Time.deltaTime;
		}
	}
}
