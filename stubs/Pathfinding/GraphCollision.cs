// Stands in for the A* library's GraphCollision: the obstacle and ground tests a grid graph runs
// for each cell, against the colliders in the scene.
using UnityEngine;

namespace Pathfinding
{
    public class GraphCollision
    {
        /// <summary>Layers whose colliders block cells.</summary>
        public LayerMask mask;

        /// <summary>When on, each cell is placed on the ground found by a ray cast downwards.</summary>
        public bool heightCheck = true;

        /// <summary>Height the ground ray starts from above the graph.</summary>
        public float fromHeight = 100f;

        /// <summary>Width of the tested upright shape, relative to the cell size.</summary>
        public float diameter = 1f;

        /// <summary>Height of the tested upright shape above the cell.</summary>
        public float height = 2f;

        /// <summary>
        /// True when no enabled collider on the mask overlaps the upright shape on the cell at p:
        /// radius diameter * nodeSize / 2 around p, from p.y up to p.y + height.
        /// </summary>
        public bool Check(Vector3 p, float nodeSize)
        {
            float r = diameter * nodeSize * 0.5f;
            int layers = mask;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || ((1 << c.gameObject.layer) & layers) == 0)
                {
                    continue;
                }
                Bounds b = c.bounds;
                if (b.max.y < p.y || b.min.y > p.y + height)
                {
                    continue;
                }
                float dx = Mathf.Max(Mathf.Max(b.min.x - p.x, 0f), p.x - b.max.x);
                float dz = Mathf.Max(Mathf.Max(b.min.z - p.z, 0f), p.z - b.max.z);
                if (dx * dx + dz * dz < r * r)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// p moved onto the first collider a ray cast down from fromHeight above it hits; hit is false
        /// when the ray finds nothing, and p is then returned unchanged.
        /// </summary>
        public Vector3 CheckHeight(Vector3 p, out bool hit)
        {
            Vector3 origin = new Vector3(p.x, p.y + fromHeight, p.z);
            RaycastHit info;
            hit = Physics.Raycast(new Ray(origin, Vector3.down), out info);
            return hit ? new Vector3(p.x, origin.y - info.distance, p.z) : p;
        }
    }
}
