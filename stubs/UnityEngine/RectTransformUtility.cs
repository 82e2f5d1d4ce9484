// Stand-in for UnityEngine's RectTransformUtility (written from its callers, not Unity's code).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>Through the camera when there is one; with none (an overlay canvas) world x/y are already pixels.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
            {
                return new Vector2(worldPoint.x, worldPoint.y);
            }
            return cam.WorldToScreenPoint(worldPoint);
        }
    }
}
