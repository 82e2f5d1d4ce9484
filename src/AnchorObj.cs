using UnityEngine;

public class AnchorObj : MonoBehaviour
{
	/// <summary>
	/// fromPos is not used; the rotation is always a fixed Euler (0, 180, 30).
	/// </summary>
	public void SetPosition(Vector3 fromPos, Vector3 pos)
	{
		if(pos == transform.position)
		{
			return;
		}

		Quaternion rot = Quaternion.Euler(0, 180, 30);
		transform.SetPositionAndRotation(pos, rot);
	}
}
