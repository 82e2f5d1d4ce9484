using UnityEngine;

namespace MainGame
{
    /// <summary>
    /// Tuning shared by the player states.
    /// </summary>
    static class GameCommon
    {
        /// <summary>
        /// Gravity of the free flight and the rope throw, in units per second squared.
        /// </summary>
        public static readonly Vector3 downAddSpeed = new Vector3(0, -20f, 0);

        /// <summary>
        /// How fast the thrown rope grows, in units per second.
        /// </summary>
        public static readonly float linkSpeed = 80f;
    }
}
