// Stand-in for Unity's Physics: ray casts against the enabled colliders of active objects whose layer
// is in the mask, giving the nearest hit. No bodies, forces or collision messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (var c in Colliders(layerMask))
            {
                RaycastHit hit;
                if (!c.Raycast(ray, maxDistance, out hit)) continue;
                if (!found || hit.distance < hitInfo.distance)
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (var go in GameObject.s_All.ToArray())
            {
                if (!go || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var comp in go.m_Components.ToArray())
                {
                    var c = comp as Collider;
                    if (c != null && c && c.enabled) yield return c;
                }
            }
        }
    }
}
