/*
 * Draws the owner's link from the start point on its current side to an anchor that moves out
 * toward linkData.linkPos as currentLinkLength grows toward linkLength. Show turns on the link and
 * anchor and hides that side's resting link object; Hide reverses this and turns both resting
 * objects back on. While shown, Update recomputes the anchor every frame and either sets two
 * LineRenderer points or moves a LineObj's ends, depending on isLineRender. owner must be assigned
 * before Show.
 */
using UnityEngine;
using LTGame;

namespace MainGame
{
	public class LinkCMP : MonoBehaviour
	{
		public bool isLineRender;
		public AnchorObj anchorObj;
		public GameObject linkObj;
		[HideInInspector]
		public PlayerController owner;

		public Transform leftLinkStart, rightLinkStart;
		public GameObject leftLinkObj, rightLinkObj;

		private bool _isShow;
		private Transform _linkStart
		{
			get
			{
				return owner.isLeft ? leftLinkStart : rightLinkStart;
			}
		}

		public GameObject oldLinkObj
		{
			get
			{
				return owner.isLeft ? leftLinkObj : rightLinkObj;
			}
		}

		private Vector3 _targetAnchorPos;

		private void Awake()
		{
			// Unparented so the anchor doesn't follow this object's transform, which is also why
			// OnDestroy destroys it separately.
			anchorObj.transform.parent = null;
			_isShow = false;
		}

		private void OnDestroy()
		{
			if (anchorObj != null)
			{
				Destroy(anchorObj.gameObject);
			}
		}

		public void Hide()
		{
			_isShow = false;
			linkObj.SetActive(false);
			anchorObj.gameObject.SetActive(false);

			leftLinkObj.SetActiveEx(true);
			rightLinkObj.SetActiveEx(true);

		}

		public void Show(Vector3 anchorPos)
		{
			_isShow = true;
			linkObj.SetActive(true);
			anchorObj.gameObject.SetActive(true);

			oldLinkObj.SetActiveEx(false);

			if (isLineRender)
			{
				LineRenderer line = linkObj.GetComponent<LineRenderer>();
				line.positionCount = 2;
				// Both ends start at the link start, so the line has zero length until the next
				// Update.
				line.SetPosition(0, _linkStart.transform.position);
				line.SetPosition(1, _linkStart.transform.position);
			}
			else
			{
				var line = linkObj.GetComponent<LineObj>();
				line.startTrans.position = _linkStart.transform.position;
				line.stopTrans.position = _linkStart.transform.position;
			}
		}



		// Update is called once per frame
		void Update()
		{
			if (_isShow)
			{
				float per = Mathf.Clamp01(owner.linkData.currentLinkLength / owner.linkData.linkLength);
				// Example: owner at (0,0), linkPos (4,4) and current length 1 of 4 give per 0.25
				// and an anchor at (1,1); per is clamped, so the anchor never passes linkPos.
				Vector3 anchorPos = (owner.linkData.linkPos - owner.transform.localPosition) * per + owner.transform.localPosition;

				anchorObj.SetPosition(_linkStart.transform.position, anchorPos);

				if (isLineRender)
				{
					var line = linkObj.GetComponent<LineRenderer>();
					line.SetPosition(0, _linkStart.transform.position);
					line.SetPosition(1, anchorPos);
				}
				else
				{
					var line = linkObj.GetComponent<LineObj>();
					line.startTrans.position = _linkStart.transform.position;
					line.stopTrans.position = anchorPos;
				}
			}
		}
	}
}
