// Stand-in for the Unity engine: box-only physics with no rigid bodies; each collider is the box
// around its object's position, and a zero-size box touches nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Collider : Component {
        public bool isTrigger;

        // Half the box, each axis: the object's scale, turned with the object.
        internal virtual Vector3 Extents() {
            var scale = transform.localScale / 2;
            return Abs(transform.rotation * new Vector3(scale.x, 0, 0))
                + Abs(transform.rotation * new Vector3(0, scale.y, 0))
                + Abs(transform.rotation * new Vector3(0, 0, scale.z));
        }

        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));

        internal bool HasSize(out float[] min, out float[] max) {
            var center = transform.position;
            var half = Extents();
            min = new[] { center.x - half.x, center.y - half.y, center.z - half.z };
            max = new[] { center.x + half.x, center.y + half.y, center.z + half.z };
            return half.x > 0 && half.y > 0 && half.z > 0;
        }

        internal bool Overlaps(Collider other) {
            if (!HasSize(out var min, out var max) || !other.HasSize(out var otherMin, out var otherMax)) return false;
            for (int i = 0; i < 3; i++) {
                if (max[i] <= otherMin[i] || otherMax[i] <= min[i]) return false;
            }
            return true;
        }
    }

    public class BoxCollider : Collider {
    }

    public class CharacterController : Collider {
        public float radius = 0.5f;
        public float height = 2;

        internal override Vector3 Extents() => new Vector3(radius, height / 2, radius);

        // Velocity is per second.
        public void SimpleMove(Vector3 speed) => transform.position += speed * Time.deltaTime;
    }

    public struct Ray {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit {
        public Collider collider;
    }

    public static class Physics {
        // Triggers count too; a collider the ray starts inside does not.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) {
            var hits = new List<RaycastHit>();
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            foreach (var collider in Engine.Live().SelectMany(g => g.GetComponents<Collider>())) {
                if (!collider.HasSize(out var min, out var max)) continue;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++) {
                    if (direction[i] == 0) {
                        if (origin[i] <= min[i] || max[i] <= origin[i]) near = float.PositiveInfinity;
                        continue;
                    }
                    var a = (min[i] - origin[i]) / direction[i];
                    var b = (max[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (0 <= near && near <= far && near <= maxDistance) hits.Add(new RaycastHit { collider = collider });
            }
            return hits.ToArray();
        }
    }
}
