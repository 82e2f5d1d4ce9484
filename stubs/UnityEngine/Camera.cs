// Stand-in for UnityEngine's Camera (written from its callers, not Unity's code). A camera looking along +z, rotation ignored.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private const float FIELD_OF_VIEW = 60;

        /// <summary>
        /// The first enabled camera in the scene named "Main Camera", else the first enabled camera.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera named = null;
                Camera first = null;
                foreach (GameObject root in Engine._roots.ToArray())
                {
                    foreach (Camera cam in root.GetComponentsInChildren<Camera>())
                    {
                        if (!cam._enabled)
                        {
                            continue;
                        }
                        if (named == null && cam._gameObject._name == "Main Camera")
                        {
                            named = cam;
                        }
                        first = first ?? cam;
                    }
                }
                return named ?? first;
            }
        }

        // World units per pixel at the given distance in front of the camera.
        private float _UnitsPerPixel(float depth)
        {
            // A perspective camera: at a point on the camera's own plane (a UI root at the UI camera) one world
            // unit is one pixel from the screen centre.
            if (depth == 0)
            {
                return 1;
            }
            float halfHeight = Math.Abs(depth) * (float)Math.Tan(FIELD_OF_VIEW * 0.5f * Mathf.Deg2Rad);
            return halfHeight / (Screen.height * 0.5f);
        }

        /// <summary>Screen pixels (z = distance from the camera) to a world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float k = _UnitsPerPixel(position.z);
            return new Vector3(cam.x + (position.x - Screen.width * 0.5f) * k, cam.y + (position.y - Screen.height * 0.5f) * k, cam.z + position.z);
        }

        /// <summary>A world point to screen pixels (z = distance in front of the camera).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float depth = position.z - cam.z;
            float k = _UnitsPerPixel(depth);
            return new Vector3(Screen.width * 0.5f + (position.x - cam.x) / k, Screen.height * 0.5f + (position.y - cam.y) / k, depth);
        }
    }
}
