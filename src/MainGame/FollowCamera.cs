using UnityEngine;
using LTGame;

namespace MainGame
{
	/// <summary>
	/// The camera rig: it keeps its height and follows the player along x, and jumps to the point
	/// RESET_CAMERA gives when a swing starts again.
	/// </summary>
	public class FollowCamera : MonoBehaviour
	{
		[HideInInspector]
		public PlayerController m_target;

		/// <summary>
		/// The rig's x offset from the player, as RESET_CAMERA places it.
		/// </summary>
		public float offsetX = -4f;
		public float followSpeed = 5f;

		LTEventContainer _eventContainer;

		void Awake()
		{
			_eventContainer = new LTEventContainer();
			_eventContainer.BindEvent("RESET_CAMERA", _HandleResetCamera);
			_eventContainer.RegistAll();
		}

		void OnDestroy()
		{
			_eventContainer.UnRegistAll();
		}

		void _HandleResetCamera(object o)
		{
			transform.position = (Vector3)o;
		}

		void LateUpdate()
		{
			Vector3 pos = transform.position;
			float targetX = m_target.transform.position.x + offsetX;
			pos.x += (targetX - pos.x) * Mathf.Clamp01(followSpeed * Time.deltaTime);
			transform.position = pos;
		}
	}
}
