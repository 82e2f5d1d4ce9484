/*
 * When it starts, disables its 2D collider and maps the coin UI icon to a world point at the
 * object's depth from the main camera, shifted by (2.2, -0.5). It then hops in place for 0.5s and
 * moves to that point in 0.5s, flipping 180° about Y and back during the first half second, and
 * destroys itself at the end.
 */
using LTGame.UI;
using UnityEngine;
using DG.Tweening;

namespace MainGame
{
	class FlyCoin : MonoBehaviour
	{
		// Start is called before the first frame update
		void Start()
		{
			var collider = this.GetComponent<Collider2D>();
			collider.enabled = false;

			var uiPos = UIManager.instance.Get<UI_Coin>().img_token.transform.position;
			uiPos = RectTransformUtility.WorldToScreenPoint(UIRoot.instance.uiCamera, uiPos);
			uiPos.z = 0;
			// The distance along the camera's z sets the depth plane, so ScreenToWorldPoint lands
			// at the coin's own depth.
			uiPos.z = Mathf.Abs(Camera.main.transform.position.z - transform.position.z);
			var pos = Camera.main.ScreenToWorldPoint(uiPos);

			pos.x += 2.2f;
			pos.y += -0.5f;

			DOTween.Sequence()
				.Append(transform.DOJump(transform.position, 1, 1, 0.5f))
				.Append(transform.DOMove(pos, 0.5f))
				.Insert(0, transform.DORotate(new Vector3(0, 180, 0), 0.25f))
				.Insert(0.25f, transform.DORotate(new Vector3(0, 0, 0), 0.25f))
				.AppendCallback(() =>
				{
					Destroy(gameObject);
				})
				.Play();
		}
	}

}
