// Stand-in for UnityEngine's physics, kept plain: Rigidbody integrates its velocity (gravity, forces,
// constraints), and colliders (by their bounds) that overlap, one of them moved by a Rigidbody as in
// Unity, send OnTrigger*/OnCollision* Enter, Stay and Exit to both sides. IgnoreLayerCollision is the
// project's layer matrix. The only collision response: a body is moved out of a non-trigger collider
// it meets, along the axis (x or y) of least overlap, and its velocity into that collider is dropped;
// a HingeJoint holds its connected body on a thread.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center = Vector3.zero;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal virtual Vector3 LocalExtents { get { return new Vector3(0.5f, 0.5f, 0.5f); } }

        /// <summary>The world box that holds the collider's local bounds.</summary>
        internal void WorldBounds(out Vector3 min, out Vector3 max)
        {
            Vector3 e = LocalExtents;
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++) {
                Vector3 corner = center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                Vector3 w = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalExtents { get { return size * 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 LocalExtents { get { return new Vector3(radius, radius, radius); } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        internal override Vector3 LocalExtents
        {
            get
            {
                float half = Math.Max(radius, height * 0.5f);
                return new Vector3(direction == 0 ? half : radius, direction == 1 ? half : radius, direction == 2 ? half : radius);
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public Vector3 angularVelocity = Vector3.zero;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Velocity changes at once, so reading velocity right after the call already shows the
            // push, and a kinematic body's velocity changes too. Unity applies added forces in the
            // next physics step and ignores them on kinematic bodies. For Force, 10 on mass 2 with
            // fixedDeltaTime 0.02 adds 10 × 0.02 / 2 = 0.1.
            switch (mode) {
                case ForceMode.Force: velocity = velocity + force * (Time.fixedDeltaTime / mass); break;
                case ForceMode.Acceleration: velocity = velocity + force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity = velocity + force / mass; break;
                default: velocity = velocity + force; break;
            }
            Freeze();
        }

        private bool Has(RigidbodyConstraints c) { return (constraints & c) == c; }

        private void Freeze()
        {
            if (Has(RigidbodyConstraints.FreezePositionX)) velocity.x = 0f;
            if (Has(RigidbodyConstraints.FreezePositionY)) velocity.y = 0f;
            if (Has(RigidbodyConstraints.FreezePositionZ)) velocity.z = 0f;
            if (Has(RigidbodyConstraints.FreezeRotationX)) angularVelocity.x = 0f;
            if (Has(RigidbodyConstraints.FreezeRotationY)) angularVelocity.y = 0f;
            if (Has(RigidbodyConstraints.FreezeRotationZ)) angularVelocity.z = 0f;
        }

        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity = velocity + Physics.gravity * dt;
            Freeze();
            transform.position = transform.position + velocity * dt;
            if (angularVelocity.sqrMagnitude > 0f) {
                transform.rotation = Quaternion.Euler(angularVelocity * (float)(dt * 180.0 / Math.PI)) * transform.rotation;
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Rigidbody rigidbody;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
    }

    /// <summary>A thread: the connected body stays at the distance it had when connected, swinging about the joint.</summary>
    public class HingeJoint : Joint
    {
        private Rigidbody held;
        private float length;

        /// <summary>
        /// Unity's HingeJoint is solved between both bodies about an anchor and an axis. Here only
        /// connectedBody moves: on a new connection its current distance is kept as length. Each
        /// step it is put back at that length along the line from this object and loses its
        /// velocity along that line.
        /// </summary>
        internal void Hold()
        {
            if (connectedBody != held) {
                held = connectedBody;
                if (held != null) length = (held.transform.position - transform.position).magnitude;
            }
            if (held == null) return;
            Vector3 thread = held.transform.position - transform.position;
            float distance = thread.magnitude;
            if (distance < 1e-5f) return;
            Vector3 along = thread / distance;
            held.transform.position = transform.position + along * length;
            Vector3 v = held.velocity;
            held.velocity = v - along * (v.x * along.x + v.y * along.y + v.z * along.z);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        private static HashSet<Contact> contacts = new HashSet<Contact>();
        private static HashSet<int> ignoredLayers = new HashSet<int>();

        /// <summary>The project's layer collision matrix: colliders on these two layers never touch.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
            if (ignore) ignoredLayers.Add(key);
            else ignoredLayers.Remove(key);
        }

        private static bool Ignored(Collider a, Collider b)
        {
            int l1 = a.gameObject.layer, l2 = b.gameObject.layer;
            return ignoredLayers.Count > 0 && ignoredLayers.Contains(Math.Min(l1, l2) * 32 + Math.Max(l1, l2));
        }

        private struct Contact : IEquatable<Contact>
        {
            public Collider a;
            public Collider b;
            public bool trigger;
            public bool Equals(Contact o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b); }
            public override int GetHashCode() { return a.GetHashCode() * 31 + b.GetHashCode(); }
        }

        internal static void Reset() { contacts.Clear(); }

        internal static void Step(float dt)
        {
            List<Collider> colliders = new List<Collider>();
            List<HingeJoint> joints = new List<HingeJoint>();
            foreach (GameObject go in Engine.Objects()) {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components) {
                    Rigidbody rb = c as Rigidbody;
                    if (rb != null) rb.Integrate(dt);
                    Collider col = c as Collider;
                    if (col != null && col.enabled && !col.destroyed) colliders.Add(col);
                    if (c is HingeJoint) joints.Add((HingeJoint)c);
                }
            }
            foreach (HingeJoint joint in joints) joint.Hold();
            int n = colliders.Count;
            Vector3[] min = new Vector3[n], max = new Vector3[n];
            Rigidbody[] bodies = new Rigidbody[n];
            for (int i = 0; i < n; i++) {
                colliders[i].WorldBounds(out min[i], out max[i]);
                bodies[i] = colliders[i].attachedRigidbody;
            }
            HashSet<Contact> now = new HashSet<Contact>();
            for (int i = 0; i < n; i++) {
                for (int j = i + 1; j < n; j++) {
                    // A pair is kept whenever either collider has a Rigidbody, kinematic or not.
                    // So two kinematic bodies, or a kinematic body and a static collider, get
                    // OnCollision messages here. Unity sends those only when a non-kinematic body
                    // is involved, though triggers fire for such pairs there as here.
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (ReferenceEquals(bodies[i], bodies[j]) || Ignored(colliders[i], colliders[j])) continue;
                    if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y
                        || min[i].z > max[j].z || min[j].z > max[i].z) continue;
                    now.Add(new Contact { a = colliders[i], b = colliders[j], trigger = colliders[i].isTrigger || colliders[j].isTrigger });
                }
            }
            foreach (Contact c in now) Send(c, contacts.Contains(c) ? "Stay" : "Enter");
            foreach (Contact c in contacts) {
                if (now.Contains(c)) continue;
                if (c.a.destroyed || c.b.destroyed || !c.a.gameObject.activeInHierarchy || !c.b.gameObject.activeInHierarchy) continue;
                Send(c, "Exit");
            }
            contacts = now;
            foreach (Contact c in now) {
                if (!c.trigger) Separate(c.a, c.b);
            }
        }

        private static void Separate(Collider a, Collider b)
        {
            if (a.isTrigger || b.isTrigger || a.destroyed || b.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) return;
            Rigidbody body = a.attachedRigidbody;
            if (body == null || body.isKinematic) {
                body = b.attachedRigidbody;
                Collider swap = a; a = b; b = swap;
            }
            if (body == null || body.isKinematic) return;
            Vector3 min, max, otherMin, otherMax;
            a.WorldBounds(out min, out max);
            b.WorldBounds(out otherMin, out otherMax);
            float left = otherMin.x - max.x, right = otherMax.x - min.x, down = otherMin.y - max.y, up = otherMax.y - min.y;
            if (left >= 0f || right <= 0f || down >= 0f || up <= 0f) return;
            float x = -left < right ? left : right, y = -down < up ? down : up;
            if (Math.Abs(x) < Math.Abs(y)) {
                body.transform.position = body.transform.position + new Vector3(x, 0f, 0f);
                if (body.velocity.x * x < 0f) body.velocity.x = 0f;
            }
            else {
                body.transform.position = body.transform.position + new Vector3(0f, y, 0f);
                if (body.velocity.y * y < 0f) body.velocity.y = 0f;
            }
        }

        private static void Send(Contact c, string phase)
        {
            if (c.trigger) {
                SendTo(c.a, "OnTrigger" + phase, c.b);
                SendTo(c.b, "OnTrigger" + phase, c.a);
            }
            else {
                SendTo(c.a, "OnCollision" + phase, new Collision { gameObject = c.b.gameObject, rigidbody = c.b.attachedRigidbody });
                SendTo(c.b, "OnCollision" + phase, new Collision { gameObject = c.a.gameObject, rigidbody = c.a.attachedRigidbody });
            }
        }

        private static void SendTo(Collider self, string message, object other)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            self.gameObject.SendMessage(message, other);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject && rb.gameObject.activeInHierarchy) rb.gameObject.SendMessage(message, other);
        }
    }
}
