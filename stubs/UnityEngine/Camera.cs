// Stand-in for the Unity engine: Camera (orthographic view onto the 854x480 screen) and Ray.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 rayOrigin;
        private Vector3 rayDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            rayOrigin = origin;
            rayDirection = direction.normalized;
        }

        public Vector3 origin { get { return rayOrigin; } set { rayOrigin = value; } }
        public Vector3 direction { get { return rayDirection; } set { rayDirection = value.normalized; } }

        public Vector3 GetPoint(float distance) { return rayOrigin + rayDirection * distance; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float depth;
        public int cullingMask = -1;

        public Camera()
        {
            EngineQuery.Track(this);
        }

        /// <summary>
        /// Always the screen ratio and read-only; Unity's can be set.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // First enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Live())
                {
                    if (c.gameObject.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public static Camera[] allCameras { get { return Live().ToArray(); } }

        private static List<Camera> Live()
        {
            var list = new List<Camera>();
            foreach (Camera c in EngineQuery.ActiveComponents<Camera>())
            {
                if (c.enabled)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        // Screen pixels -> world; z is the camera's z plus the given z (no camera rotation).
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 cam = transform.position;
            float halfH = orthographicSize;
            float halfW = orthographicSize * aspect;
            return new Vector3(
                cam.x + (screen.x / Screen.width * 2f - 1f) * halfW,
                cam.y + (screen.y / Screen.height * 2f - 1f) * halfH,
                cam.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 cam = transform.position;
            float halfH = orthographicSize;
            float halfW = orthographicSize * aspect;
            return new Vector3(
                ((world.x - cam.x) / halfW + 1f) * 0.5f * Screen.width,
                ((world.y - cam.y) / halfH + 1f) * 0.5f * Screen.height,
                world.z - cam.z);
        }

        // Starts on the camera's plane under the screen point and looks along the camera's forward.
        public Ray ScreenPointToRay(Vector3 screen)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f));
            return new Ray(origin, transform.rotation * Vector3.forward);
        }
    }
}
