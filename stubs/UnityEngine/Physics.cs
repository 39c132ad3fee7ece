// Stand-in for the Unity engine: Physics (raycasts and sphere overlaps against 3D box colliders) and the mouse messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        // Every layer except "Ignore Raycast" (2), as the engine's default.
        public const int DefaultRaycastLayers = ~(1 << 2);

        private static GameObject mouseDown3D;
        private static GameObject mouseDown2D;

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(ray, out hit, maxDistance, layerMask);
        }

        // Nearest enabled BoxCollider on an active object whose layer is in the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            float best = float.PositiveInfinity;
            foreach (BoxCollider box in EngineQuery.ActiveComponents<BoxCollider>())
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0)
                {
                    continue;
                }
                float d = box.RayDistance(ray, maxDistance);
                if (d >= 0f && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = box, point = ray.GetPoint(d), distance = d };
                }
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            var found = new List<Collider>();
            foreach (BoxCollider box in EngineQuery.ActiveComponents<BoxCollider>())
            {
                if (box.enabled && (layerMask & (1 << box.gameObject.layer)) != 0 && box.OverlapsSphere(position, radius))
                {
                    found.Add(box);
                }
            }
            return found.ToArray();
        }

        // Host, once a frame. As the engine does, the 3D and the 2D collider under the mouse are looked up
        // separately (cameras from the highest depth down, the first camera with a hit wins) and each gets
        // OnMouseDown when the left button goes down, then OnMouseUp when it comes up.
        public static void HostMouseEvents()
        {
            if (Input.GetMouseButtonDown(0))
            {
                FindUnderMouse(out mouseDown3D, out mouseDown2D);
                Send(mouseDown3D, "OnMouseDown");
                Send(mouseDown2D, "OnMouseDown");
            }
            if (Input.GetMouseButtonUp(0))
            {
                GameObject a = mouseDown3D;
                GameObject b = mouseDown2D;
                mouseDown3D = mouseDown2D = null;
                Send(a, "OnMouseUp");
                Send(b, "OnMouseUp");
            }
        }

        private static void Send(GameObject target, string message)
        {
            if (target != null && target.activeInHierarchy)
            {
                target.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static void FindUnderMouse(out GameObject hit3D, out GameObject hit2D)
        {
            hit3D = null;
            hit2D = null;
            foreach (Camera cam in Camera.allCameras.OrderByDescending(c => c.depth))
            {
                Ray ray = cam.ScreenPointToRay(Input.mousePosition);
                int mask = cam.cullingMask & DefaultRaycastLayers;
                RaycastHit hit;
                if (hit3D == null && Raycast(ray, out hit, Mathf.Infinity, mask))
                {
                    hit3D = hit.collider.gameObject;
                }
                if (hit2D == null)
                {
                    Collider2D c = Physics2D.TopAtPoint(ray.origin, mask);
                    hit2D = c == null ? null : c.gameObject;
                }
            }
        }
    }
}
