/*
 * Holds the two end transforms that LinkCMP moves to draw a link when it is not using a
 * LineRenderer.
 */
using UnityEngine;

namespace MainGame
{
	class LineObj : MonoBehaviour
	{
		public Transform startTrans, stopTrans;
	}
}
