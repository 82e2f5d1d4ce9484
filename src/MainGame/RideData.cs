/*
 * A serializable record of a ride's display data and collection progress. Position, rotation and
 * scale are left out of serialization, and equality compares id alone.
 */
using UnityEngine;
using System;

namespace MainGame
{
	[Serializable]
	public class RideData : IEquatable<RideData>
	{
		public int id;
		public string rideName;
		public string iconPath;
		public string modelPath;
		public ERideState rideType;

		public int maxRequireCount;
		public int valueCoin;

		[NonSerialized]
		public Vector3 position;
		[NonSerialized]
		public Vector3 rotation;
		[NonSerialized]
		public Vector3 scale;

		public int currentCount;
		public float progress
		{
			get
			{
				// Capped at 1; for example 3 of 4 gives 0.75, and 6 of 4 gives 1.
				if (currentCount >= maxRequireCount)
				{
					return 1f;
				}
				else
				{
					return (float)currentCount / maxRequireCount;
				}
			}
		}

		public string progressStr
		{
			get
			{
				// The text is capped too, so 5 of 4 shows "4/4".
				if (currentCount > maxRequireCount)
				{
					return string.Format("{0}/{0}", maxRequireCount);
				}
				else
				{
					return string.Format("{0}/{1}", currentCount, maxRequireCount);
				}
			}
		}

		public bool Equals(RideData other)
		{
			return id.Equals(other.id);
		}

		
	}
}
