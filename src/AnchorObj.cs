using UnityEngine;

public class AnchorObj : MonoBehaviour
{
	/// <summary>
	/// The angle computed here is not used; the rotation is always a fixed Euler (0, 180, 30).
	/// </summary>
	public void SetPosition(Vector3 fromPos, Vector3 pos)
	{
		if(pos == transform.position)
		{
			return;
		}

		Vector3 dir = pos - fromPos;
		float zAngle = Vector3.SignedAngle(Vector3.up, dir, Vector3.right);
		Quaternion rot = Quaternion.Euler(0, 180, 30);
		transform.SetPositionAndRotation(pos, rot);
	}
}
