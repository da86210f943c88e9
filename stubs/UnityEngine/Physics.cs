// Stand-in for the Unity engine: a plain physics step. Bodies move by their velocity
// (no gravity, drag or bounce); boxes are axis-aligned; a moving solid body carries the
// solid body it overlaps; triggers send enter, stay and exit messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CollisionDetectionMode { Discrete, Continuous }
    public enum RigidbodyInterpolation { None, Interpolate }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1, drag, angularDrag;
        public bool useGravity = true;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;
        internal Vector3 moved;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = position - explosionPosition;
            float falloff = 1 - Math.Min(away.magnitude / explosionRadius, 1);
            velocity += Vector3.Normalize(away) * (explosionForce / Math.Max(mass, 1e-5f) * falloff);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal Rigidbody body => GetComponent<Rigidbody>();
        internal bool live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        internal (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, center);
            Vector3 half = Vector3.Scale(s, size) / 2;
            half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
            return (c - half, c + half);
        }

        internal static bool Overlap((Vector3 min, Vector3 max) p, (Vector3 min, Vector3 max) q) =>
            p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y && p.min.z < q.max.z && q.min.z < p.max.z;
    }

    public static class Physics
    {
        internal static HashSet<(BoxCollider, BoxCollider)> touching = new();

        static BoxCollider[] Colliders() =>
            PlayerLoop.SceneObjects().SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.live).ToArray();

        public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c =>
        {
            var (min, max) = c.Bounds();
            Vector3 near = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
            return (near - position).magnitude <= radius;
        }).ToArray();

        internal static void Step()
        {
            BoxCollider[] all = Colliders();
            foreach (Rigidbody rb in all.Select(c => c.body).Where(b => b).Distinct())
            {
                // Each step moves bodies by Time.deltaTime, whereas Unity advances physics by
                // Time.fixedDeltaTime on its own fixed schedule.
                rb.moved = rb.velocity * Time.deltaTime;
                rb.position += rb.moved;
            }
            var bounds = all.Select(c => c.Bounds()).ToArray();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    BoxCollider a = all[i], b = all[j];
                    Rigidbody ra = a.body, rb = b.body;
                    if (a.gameObject == b.gameObject || !(ra || rb) || !BoxCollider.Overlap(bounds[i], bounds[j])) continue;
                    if (a.isTrigger || b.isTrigger) now.Add((a, b));
                    else if (ra && rb && ra.moved.magnitude != rb.moved.magnitude)
                    {
                        var (mover, other) = ra.moved.magnitude > rb.moved.magnitude ? (ra, rb) : (rb, ra);
                        other.position += mover.moved - other.moved;
                    }
                }
            foreach (var (a, b) in now) Tell(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToArray()) Tell(a, b, "OnTriggerExit");
            touching = now;
        }

        // Sends the message to the scripts of both objects while both colliders are still on.
        static void Tell(BoxCollider a, BoxCollider b, string message)
        {
            if (a.live && b.live) a.gameObject.SendMessage(message, b);
            if (a.live && b.live) b.gameObject.SendMessage(message, a);
        }
    }
}
