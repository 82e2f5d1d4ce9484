using UnityEngine;
using LTGame;

/// <summary>
/// Moves at a constant world-space velocity each frame; Init does nothing.
/// </summary>
public class GameBigFish : MonoBehaviour
{
	public Vector3 speed;

	// Use this for initialization
	public void Init()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Speed is in units per second, scaled by frame time so motion is frame-rate independent.
		transform.position += speed * Time.deltaTime;
	}
}
