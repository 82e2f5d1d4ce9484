// Stand-in for the LTGame framework's string extensions (not the studio's code).
using System.Globalization;
using UnityEngine;

namespace LTGame.Utils
{
    public static class StringEx
    {
        /// <summary>
        /// "x,y,z" (invariant numbers) to a Vector3; missing parts are 0, so "" gives Vector3.zero.
        /// </summary>
        public static Vector3 ToVector3(this string str)
        {
            float[] values = new float[3];
            string[] parts = str.Split(',');
            for (int i = 0; i < parts.Length && i < 3; i++)
            {
                if (parts[i].Trim().Length > 0)
                {
                    values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
                }
            }
            return new Vector3(values[0], values[1], values[2]);
        }
    }
}
