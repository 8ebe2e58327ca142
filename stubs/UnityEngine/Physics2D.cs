// Stand-in for the Unity engine's 2D physics (UnityEngine): bodies with gravity, forces and torque,
// box and circle colliders on their axis-aligned bounds, trigger and collision messages, the four
// casts and mouse picking through the main camera. No collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum CapsuleDirection2D { Vertical, Horizontal }

    public struct LayerMask
    {
        internal static Dictionary<string, int> names = new Dictionary<string, int>();
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public static int NameToLayer(string layerName)
        {
            int[] builtIn = { 0, 1, 2, 4, 5 };
            int index = Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", "Water", "UI" }, layerName);
            return index >= 0 ? builtIn[index] : names.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1, gravityScale = 1, angularVelocity;
        public Vector2 velocity;
        [NonSerialized] Vector2 force;
        [NonSerialized] float torque;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }
        public void AddRelativeForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force) { AddForce(transform.rotation * f, mode); }
        public void AddTorque(float t, ForceMode2D mode = ForceMode2D.Force)
        {
            // The moment of inertia is taken as the mass.
            if (mode == ForceMode2D.Impulse) angularVelocity += t / mass * Mathf.Rad2Deg;
            else torque += t;
        }

        internal void Integrate(float dt)
        {
            // Gravity is fixed at (0, -9.81) times gravityScale and no linear or angular drag is
            // applied, unlike Unity, which reads Physics2D.gravity and applies the body's drag
            // values.
            velocity += (new Vector2(0, -9.81f * gravityScale) + force / mass) * dt;
            angularVelocity += torque / mass * Mathf.Rad2Deg * dt;
            force = Vector2.zero;
            torque = 0;
            transform.position += (Vector3)(velocity * dt);
            transform.rotation = Quaternion.Euler(0, 0, angularVelocity * dt) * transform.rotation;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody2D>() != null) return t.GetComponent<Rigidbody2D>();
                return null;
            }
        }
        internal virtual Vector2 extents { get { return Vector2.zero; } }
        internal Vector2 min { get { return (Vector2)transform.TransformPoint(offset) - extents; } }
        internal Vector2 max { get { return (Vector2)transform.TransformPoint(offset) + extents; } }
        internal bool Overlaps(Collider2D o) { return min.x <= o.max.x && o.min.x <= max.x && min.y <= o.max.y && o.min.y <= max.y; }
        internal bool Contains(Vector2 p) { return min.x <= p.x && p.x <= max.x && min.y <= p.y && p.y <= max.y; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 extents { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 extents { get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Vector2(r, r); } }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        internal float distance { get; set; }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    /// <summary>
    /// Empty body: this 3D hit has none of the point, normal or collider members of Unity's
    /// RaycastHit.
    /// </summary>
    public struct RaycastHit { }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Collider2D pressed;

        static List<Collider2D> colliders()
        {
            return Engine.objects.Where(o => o.live && o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.isEnabled).ToList();
        }

        internal static void Reset() { touching.Clear(); pressed = null; }

        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.objects.Where(o => o.live && o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                body.Integrate(Time.fixedDeltaTime);
            }
            List<Collider2D> all = colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Only colliders on the same GameObject are skipped, unlike Unity, where
                    // colliders attached to the same Rigidbody2D never touch, including those on
                    // child objects.
                    if (a.gameObject != b.gameObject && (a.attachedRigidbody != null || b.attachedRigidbody != null) && a.Overlaps(b)) now.Add((a, b));
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(p => !touching.Contains(p))) contact(a, b, "Enter");
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p))) contact(a, b, "Exit");
            touching = now;
        }

        static void contact(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                if (!self) continue;
                object arg = trigger ? other : new Collision2D { collider = other };
                foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(m, message, arg);
            }
        }

        internal static void Mouse(string message)
        {
            Camera cam = Camera.main;
            if (message == "OnMouseDown" && cam != null)
            {
                Vector3 m = Input.mousePosition;
                float unit = cam.orthographicSize / (Screen.height / 2f);
                Vector2 world = new Vector2(cam.transform.position.x + (m.x - Screen.width / 2f) * unit, cam.transform.position.y + (m.y - Screen.height / 2f) * unit);
                // Takes the first enabled collider that contains the point, in object order, and
                // assumes an orthographic, unrotated camera. Unlike Unity, it does not skip
                // objects on the Ignore Raycast layer.
                pressed = colliders().FirstOrDefault(c => c.Contains(world));
            }
            if (!pressed) return;
            foreach (MonoBehaviour b in pressed.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, message);
            if (message == "OnMouseUp") pressed = null;
        }

        static RaycastHit2D[] cast(Vector2 origin, Vector2 half, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                // A slab test of the segment against the collider's bounds grown by the cast shape.
                Vector2 min = c.min - half, max = c.max + half;
                float enter = 0, exit = distance;
                bool hit = true;
                for (int axis = 0; axis < 2 && hit; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? direction.x : direction.y;
                    float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                    if (Math.Abs(d) < 1e-6f)
                    {
                        hit = o >= lo && o <= hi;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                    hit = enter <= exit;
                }
                if (hit) hits.Add(new RaycastHit2D { collider = c, distance = enter, point = origin + direction * enter });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return cast(origin, Vector2.zero, direction, distance, layerMask);
        }

        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            // The rotated box is swept as its axis-aligned bounding box, so it can hit things near
            // its corners that Unity's exact box cast misses.
            return cast(origin, turned(size / 2, angle), direction, distance, layerMask);
        }

        // The half size of the bounding box of a shape turned by angle degrees.
        static Vector2 turned(Vector2 half, float angle)
        {
            float cos = (float)Math.Abs(Math.Cos(angle * Mathf.Deg2Rad)), sin = (float)Math.Abs(Math.Sin(angle * Mathf.Deg2Rad));
            return new Vector2(cos * half.x + sin * half.y, sin * half.x + cos * half.y);
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            // The circle is swept as a square with sides of twice the radius, so its corners reach
            // farther than Unity's round cast.
            return cast(origin, new Vector2(radius, radius), direction, distance, layerMask);
        }

        public static RaycastHit2D[] CapsuleCastAll(Vector2 origin, Vector2 size, CapsuleDirection2D capsuleDirection, float angle, Vector2 direction, float distance, int layerMask)
        {
            // capsuleDirection is ignored, and the capsule is swept as the bounding box of its
            // rotated size, unlike Unity, which sweeps the rounded capsule shape.
            return cast(origin, turned(size / 2, angle), direction, distance, layerMask);
        }
    }
}
