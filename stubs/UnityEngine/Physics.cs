// Stands in for the Unity engine: box triggers, and ray casts against boxes on named layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The nearest box on the masked layers within the distance; a ray that starts inside a box hits it.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            foreach (var box in Engine.Live<BoxCollider2D>())
            {
                Vector2 centre = box.transform.position;
                float near = 0, far = distance;
                if ((layerMask >> box.gameObject.layer & 1) == 1
                    && Slab(origin.x - centre.x, direction.x, box.size.x / 2, ref near, ref far)
                    && Slab(origin.y - centre.y, direction.y, box.size.y / 2, ref near, ref far))
                {
                    distance = near;
                    hit.collider = box;
                }
            }
            return hit;
        }

        // Narrows [near, far] to the part of the ray that lies between -half and half on one axis.
        static bool Slab(float from, float step, float half, ref float near, ref float far)
        {
            if (step == 0)
            {
                return Math.Abs(from) <= half;
            }
            float t1 = (-half - from) / step, t2 = (half - from) / step;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    // Layers are numbered by name, in the order they are first asked for.
    public static class LayerMask
    {
        static List<string> layers = new List<string> { "Default" };

        /// <summary>
        /// An unknown name gets a new layer here, unlike Unity, which returns -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName))
            {
                layers.Add(layerName);
            }
            return layers.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Distinct().Sum(name => 1 << NameToLayer(name));
    }
}
