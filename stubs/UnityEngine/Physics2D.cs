// Stand-in for Unity's 2D physics (and the little of 3D physics the game uses).
// Plain: every collider is an axis-aligned box in world space; bodies are integrated once per
// fixed step; a dynamic body's solid colliders stop against solid colliders that have no body.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;

        // Every body weighs 1.
        private const float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            Vector2 v = velocity;
            if (mode == ForceMode2D.Impulse)
            {
                velocity = new Vector2(v.x + force.x / mass, v.y + force.y / mass);
            }
            else
            {
                // ForceMode2D.Force changes velocity at once here, by force times the fixed step
                // over the mass of 1: force (0, 10) with a step of 0.02 adds 0.2 to velocity.y.
                // Unity instead accumulates the force and applies it during the next physics step,
                // so velocity reads unchanged until then.
                float dt = Time.fixedDeltaTime;
                velocity = new Vector2(v.x + force.x * dt / mass, v.y + force.y * dt / mass);
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        // The body on this object or the nearest ancestor, as in Unity.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                Transform t = transform;
                while (t != null)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                    t = t.parent;
                }
                return null;
            }
        }

        // Full width and height before scaling.
        internal virtual Vector2 Extent
        {
            get { return new Vector2(0, 0); }
        }

        // World box: min x, min y, max x, max y.
        internal void GetBox(out float minX, out float minY, out float maxX, out float maxY)
        {
            Vector3 p = transform.position;
            Vector3 s = transform.lossyScale;
            float cx = p.x + offset.x * s.x;
            float cy = p.y + offset.y * s.y;
            Vector2 e = Extent;
            float hx = e.x * System.Math.Abs(s.x) / 2;
            float hy = e.y * System.Math.Abs(s.y) / 2;
            minX = cx - hx;
            maxX = cx + hx;
            minY = cy - hy;
            maxY = cy + hy;
        }

        internal bool InWorld
        {
            get { return this != null && enabled && gameObject.activeInHierarchy; }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal override Vector2 Extent
        {
            get { return size; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector2 Extent
        {
            // Radius 0.5 gives a 1 by 1 square box, so this stub reports contact at the square's
            // corners, about 0.21 beyond the circle's edge along a diagonal (0.707 minus 0.5),
            // where Unity's round collider would not.
            get { return new Vector2(radius * 2, radius * 2); }
        }
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(0.5f, 1);

        internal override Vector2 Extent
        {
            get { return size; }
        }
    }

    // Describes the other side of a contact.
    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject { get; }
        public Transform transform { get; }

        internal Collision2D(Collider2D other)
        {
            collider = other;
            gameObject = other.gameObject;
            transform = other.transform;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        // The angle is ignored: boxes stay axis-aligned.
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            Collider2D[] hits = OverlapBoxAll(point, size, angle, layerMask);
            return hits.Length > 0 ? hits[0] : null;
        }

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            float hx = System.Math.Abs(size.x) / 2;
            float hy = System.Math.Abs(size.y) / 2;
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in PhysicsWorld2D.Colliders(layerMask))
            {
                c.GetBox(out float minX, out float minY, out float maxX, out float maxY);
                if (minX <= point.x + hx && point.x - hx <= maxX && minY <= point.y + hy && point.y - hy <= maxY)
                {
                    hits.Add(c);
                }
            }
            return hits.ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in PhysicsWorld2D.Colliders(layerMask))
            {
                c.GetBox(out float minX, out float minY, out float maxX, out float maxY);
                // Distance from the centre to the nearest point of the box.
                float dx = System.Math.Max(minX - point.x, System.Math.Max(0, point.x - maxX));
                float dy = System.Math.Max(minY - point.y, System.Math.Max(0, point.y - maxY));
                if (dx * dx + dy * dy <= radius * radius)
                {
                    return c;
                }
            }
            return null;
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            IgnoreCollision(collider1, collider2, true);
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
        {
            PhysicsWorld2D.Pair pair = new PhysicsWorld2D.Pair(collider1, collider2, false);
            if (ignore)
            {
                PhysicsWorld2D.ignored.Add(pair);
            }
            else
            {
                PhysicsWorld2D.ignored.Remove(pair);
            }
        }
    }

    internal static class PhysicsWorld2D
    {
        // Boxes closer than this are not in each other for stopping.
        private const float Skin = 0.0001f;
        // Boxes closer than this touch, for contact messages.
        private const float Touch = 0.01f;
        // The longest move of a body in one go: less than the thinnest pair of boxes (0.5 + 0.5) that must stop each other.
        private const float MaxStep = 0.5f;

        internal static readonly HashSet<Pair> ignored = new HashSet<Pair>();
        private static HashSet<Pair> contacts = new HashSet<Pair>();

        // Two colliders, in either order; compared by reference so destroyed colliders stay distinct.
        internal sealed class Pair
        {
            public readonly Collider2D A;
            public readonly Collider2D B;
            public readonly bool Trigger;

            public Pair(Collider2D a, Collider2D b, bool trigger)
            {
                A = a;
                B = b;
                Trigger = trigger;
            }

            public override bool Equals(object obj)
            {
                Pair o = obj as Pair;
                if (ReferenceEquals(o, null) || o.Trigger != Trigger)
                {
                    return false;
                }
                return (ReferenceEquals(A, o.A) && ReferenceEquals(B, o.B)) || (ReferenceEquals(A, o.B) && ReferenceEquals(B, o.A));
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(A) ^ RuntimeHelpers.GetHashCode(B);
            }
        }

        // Enabled colliders on active objects, in creation order.
        internal static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Engine.Objects)
            {
                if (go == null || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                {
                    if (c.enabled)
                    {
                        list.Add(c);
                    }
                }
            }
            return list;
        }

        internal static List<Collider2D> Colliders(int layerMask)
        {
            return Colliders().FindAll(c => (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Colliders();
            List<Collider2D> solids = new List<Collider2D>();
            Dictionary<Rigidbody2D, List<Collider2D>> bodies = new Dictionary<Rigidbody2D, List<Collider2D>>(ReferenceEqualityComparer.Instance);
            foreach (GameObject go in Engine.Objects)
            {
                if (go != null && go.activeInHierarchy)
                {
                    Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        bodies[body] = new List<Collider2D>();
                    }
                }
            }
            foreach (Collider2D c in colliders)
            {
                if (c.isTrigger)
                {
                    continue;
                }
                Rigidbody2D body = c.attachedRigidbody;
                if (body == null)
                {
                    solids.Add(c);
                }
                else if (bodies.ContainsKey(body))
                {
                    bodies[body].Add(c);
                }
            }

            foreach (KeyValuePair<Rigidbody2D, List<Collider2D>> entry in bodies)
            {
                Rigidbody2D body = entry.Key;
                PushOut(body, entry.Value, solids);
                Vector2 v = body.velocity;
                v = new Vector2(v.x + Physics2D.gravity.x * body.gravityScale * dt, v.y + Physics2D.gravity.y * body.gravityScale * dt);
                body.velocity = v;
                Move(body, entry.Value, solids, 0, v.x * dt);
                Move(body, entry.Value, solids, 1, v.y * dt);
            }

            Contacts(colliders);
        }

        // A body that a script moved into a solid (through its transform) is pushed out the shortest way.
        private static void PushOut(Rigidbody2D body, List<Collider2D> own, List<Collider2D> solids)
        {
            Transform t = body.transform;
            foreach (Collider2D c in own)
            {
                foreach (Collider2D s in solids)
                {
                    if (ignored.Contains(new Pair(c, s, false)))
                    {
                        continue;
                    }
                    c.GetBox(out float aMinX, out float aMinY, out float aMaxX, out float aMaxY);
                    s.GetBox(out float bMinX, out float bMinY, out float bMaxX, out float bMaxY);
                    float left = bMinX - aMaxX, right = bMaxX - aMinX, down = bMinY - aMaxY, up = bMaxY - aMinY;
                    if (left > -Skin || right < Skin || down > -Skin || up < Skin)
                    {
                        continue;
                    }
                    float x = -left < right ? left : right;
                    float y = -down < up ? down : up;
                    Vector3 p = t.position;
                    t.position = System.Math.Abs(x) < System.Math.Abs(y) ? new Vector3(p.x + x, p.y, p.z) : new Vector3(p.x, p.y + y, p.z);
                }
            }
        }

        // Moves the body along one axis, pushing it out of any solid it ran into.
        private static void Move(Rigidbody2D body, List<Collider2D> own, List<Collider2D> solids, int axis, float delta)
        {
            if (delta == 0)
            {
                return;
            }
            // A long move goes in steps of at most MaxStep, so a fast body stops at a solid instead of passing through it.
            for (; System.Math.Abs(delta) > MaxStep; delta -= MaxStep * System.Math.Sign(delta))
            {
                Move(body, own, solids, axis, MaxStep * System.Math.Sign(delta));
                if ((axis == 0 ? body.velocity.x : body.velocity.y) == 0)
                {
                    return;
                }
            }
            Transform t = body.transform;
            Vector3 p = t.position;
            t.position = axis == 0 ? new Vector3(p.x + delta, p.y, p.z) : new Vector3(p.x, p.y + delta, p.z);
            bool stopped = false;
            foreach (Collider2D c in own)
            {
                foreach (Collider2D s in solids)
                {
                    if (ignored.Contains(new Pair(c, s, false)))
                    {
                        continue;
                    }
                    c.GetBox(out float aMinX, out float aMinY, out float aMaxX, out float aMaxY);
                    s.GetBox(out float bMinX, out float bMinY, out float bMaxX, out float bMaxY);
                    bool inside = aMinX < bMaxX - Skin && bMinX < aMaxX - Skin && aMinY < bMaxY - Skin && bMinY < aMaxY - Skin;
                    if (!inside)
                    {
                        continue;
                    }
                    float shift;
                    if (axis == 0)
                    {
                        shift = delta > 0 ? bMinX - aMaxX : bMaxX - aMinX;
                    }
                    else
                    {
                        shift = delta > 0 ? bMinY - aMaxY : bMaxY - aMinY;
                    }
                    p = t.position;
                    t.position = axis == 0 ? new Vector3(p.x + shift, p.y, p.z) : new Vector3(p.x, p.y + shift, p.z);
                    stopped = true;
                }
            }
            if (stopped)
            {
                Vector2 v = body.velocity;
                body.velocity = axis == 0 ? new Vector2(0, v.y) : new Vector2(v.x, 0);
            }
        }

        // Finds the touching pairs and sends the enter, stay and exit messages.
        private static void Contacts(List<Collider2D> colliders)
        {
            int n = colliders.Count;
            Rigidbody2D[] bodies = new Rigidbody2D[n];
            float[,] boxes = new float[n, 4];
            for (int i = 0; i < n; i++)
            {
                bodies[i] = colliders[i].attachedRigidbody;
                colliders[i].GetBox(out boxes[i, 0], out boxes[i, 1], out boxes[i, 2], out boxes[i, 3]);
            }
            HashSet<Pair> now = new HashSet<Pair>();
            List<Pair> order = new List<Pair>();
            for (int i = 0; i < n; i++)
            {
                Collider2D a = colliders[i];
                for (int j = i + 1; j < n; j++)
                {
                    Collider2D b = colliders[j];
                    if (a.gameObject == b.gameObject || (bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j])
                    {
                        continue;
                    }
                    bool touching = boxes[i, 0] <= boxes[j, 2] + Touch && boxes[j, 0] <= boxes[i, 2] + Touch
                        && boxes[i, 1] <= boxes[j, 3] + Touch && boxes[j, 1] <= boxes[i, 3] + Touch;
                    if (touching && !ignored.Contains(new Pair(a, b, false)))
                    {
                        Pair pair = new Pair(a, b, a.isTrigger || b.isTrigger);
                        now.Add(pair);
                        order.Add(pair);
                    }
                }
            }

            HashSet<Pair> before = contacts;
            contacts = now;
            foreach (Pair pair in order)
            {
                bool started = !before.Contains(pair);
                if (pair.Trigger)
                {
                    // No OnTriggerStay2D is ever sent here, unlike Unity, which sends it on every
                    // physics step while a trigger keeps overlapping; scripts see only the enter
                    // and exit messages.
                    if (started)
                    {
                        Send(pair, "OnTriggerEnter2D", pair.B, pair.A);
                    }
                }
                else
                {
                    Send(pair, started ? "OnCollisionEnter2D" : "OnCollisionStay2D", new Collision2D(pair.B), new Collision2D(pair.A));
                }
            }
            // Collision pairs that stop touching get no OnCollisionExit2D here, unlike Unity,
            // which sends it when two solid colliders separate; only trigger pairs get an exit
            // message.
            foreach (Pair pair in before)
            {
                // A pair whose collider is gone, disabled or inactive ends silently.
                if (pair.Trigger && !now.Contains(pair) && pair.A.InWorld && pair.B.InWorld)
                {
                    Send(pair, "OnTriggerExit2D", pair.B, pair.A);
                }
            }
        }

        // Each side receives what describes the other side.
        private static void Send(Pair pair, string method, object toA, object toB)
        {
            if (pair.A.InWorld)
            {
                Engine.SendMessage(pair.A.gameObject, method, toA);
            }
            if (pair.B.InWorld)
            {
                Engine.SendMessage(pair.B.gameObject, method, toB);
            }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        // Nothing has a 3D collider, so a ray hits nothing.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }
}
