// Stand-in for the Unity engine's 2D physics, plain: bodies move by velocity (forces and drag), and
// each frame overlapping colliders send OnCollisionEnter2D / OnCollisionStay2D / OnTriggerEnter2D.
// No collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal virtual Vector2 HalfExtents => Vector2.zero;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 HalfExtents => new Vector2(radius, radius);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// Only size sets the extent here; the transform's scale and rotation are ignored, unlike
        /// Unity, where a box collider follows both.
        /// </summary>
        internal override Vector2 HalfExtents => size / 2f;
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float mass = 1f;
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode) =>
            velocity += mode == ForceMode2D.Force ? force * Time.fixedDeltaTime / mass : force / mass;
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        /// <summary>Points from the other collider toward this one.</summary>
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D a, Collider2D b) => IgnoreCollision(a, b, true);
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
        {
            if (a is null || b is null) return;
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        internal static void Reset() { ignored.Clear(); touching.Clear(); }

        /// <summary>
        /// Bodies only drift by velocity and drag: there is no gravity, and overlapping colliders
        /// are never pushed apart, unlike Unity, which applies gravity to bodies and resolves
        /// contacts that are not triggers.
        /// </summary>
        internal static void Simulate(float dt)
        {
            var scene = Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList();
            foreach (var rb in scene.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                rb.velocity *= 1f / (1f + rb.drag * dt);
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }

            var colliders = scene.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed)
                .Select(c => (c, body: c.attachedRigidbody, pos: (Vector2)c.transform.position, half: c.HalfExtents)).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var events = new List<(Collider2D a, Collider2D b, Vector2 normal, Vector2 point, bool stay)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i]; var b = colliders[j];
                    if (a.body == null && b.body == null) continue;
                    if (a.body != null && ReferenceEquals(a.body, b.body)) continue;
                    if (ignored.Contains((a.c, b.c))) continue;
                    if (!Overlap(a.c, a.pos, a.half, b.c, b.pos, b.half, out Vector2 normal)) continue;
                    now.Add((a.c, b.c));
                    events.Add((a.c, b.c, normal, (a.pos + b.pos) / 2f, touching.Contains((a.c, b.c))));
                }
            touching = now;

            // A trigger pair gets only an enter message, and no pair ever gets an exit message,
            // unlike Unity, which also sends OnTriggerStay2D, OnTriggerExit2D and
            // OnCollisionExit2D.
            foreach (var e in events)
            {
                if (e.a.isTrigger || e.b.isTrigger)
                {
                    if (e.stay) continue;
                    Dispatch(e.a.gameObject, "OnTriggerEnter2D", e.b);
                    Dispatch(e.b.gameObject, "OnTriggerEnter2D", e.a);
                    continue;
                }
                string msg = e.stay ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                Dispatch(e.a.gameObject, msg, Collision(e.b, e.a, e.point, e.normal));
                Dispatch(e.b.gameObject, msg, Collision(e.a, e.b, e.point, -e.normal));
            }
        }

        static Collision2D Collision(Collider2D other, Collider2D self, Vector2 point, Vector2 normal) => new Collision2D
        {
            collider = other, otherCollider = self,
            contacts = new[] { new ContactPoint2D { point = point, normal = normal } },
        };

        static void Dispatch(GameObject g, string message, object arg)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList())
                Engine.Send(mb, message, arg);
        }

        /// <summary>Overlap of two shapes; normal points from b toward a along the axis of least
        /// penetration (along the centres for two circles).</summary>
        static bool Overlap(Collider2D ca, Vector2 pa, Vector2 ha, Collider2D cb, Vector2 pb, Vector2 hb, out Vector2 normal)
        {
            Vector2 d = pa - pb;
            normal = Vector2.zero;
            if (ca is CircleCollider2D a && cb is CircleCollider2D b)
            {
                if (d.magnitude >= a.radius + b.radius) return false;
                normal = d.magnitude > 1e-5f ? d.normalized : Vector2.up;
                return true;
            }
            if (ca is CircleCollider2D || cb is CircleCollider2D)
            {
                // Circle against box: nearest point of the box to the circle's centre.
                bool aIsCircle = ca is CircleCollider2D;
                Vector2 cp = aIsCircle ? pa : pb, bp = aIsCircle ? pb : pa, bh = aIsCircle ? hb : ha;
                float r = ((CircleCollider2D)(aIsCircle ? ca : cb)).radius;
                Vector2 nearest = new Vector2(Mathf.Clamp(cp.x, bp.x - bh.x, bp.x + bh.x), Mathf.Clamp(cp.y, bp.y - bh.y, bp.y + bh.y));
                if ((cp - nearest).magnitude >= r) return false;
            }
            float ox = ha.x + hb.x - Math.Abs(d.x), oy = ha.y + hb.y - Math.Abs(d.y);
            if (ox <= 0 || oy <= 0) return false;
            normal = oy <= ox ? new Vector2(0, Mathf.Sign(d.y)) : new Vector2(Mathf.Sign(d.x), 0);
            return true;
        }
    }
}
