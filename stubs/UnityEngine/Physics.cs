// Stand-in for the Unity engine: plain box physics. Every collider is an axis-aligned box around
// its object's position; no collision response but the CharacterController's push-out. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

    public class Collider : Component
    {
        static int count;
        internal int id = ++count;
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
        internal Vector3 Center { get { return transform.position; } }
        /// <summary>
        /// Half sizes ignore rotation and any center offset, unlike Unity, whose collider bounds
        /// turn with the object.
        /// </summary>
        internal Vector3 Half
        {
            get
            {
                Vector3 s = Vector3.Scale(LocalSize, transform.lossyScale) * 0.5f;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal override Component Copy()
        {
            Collider copy = (Collider)base.Copy();
            copy.id = ++count;
            return copy;
        }

        /// <summary>How far the two boxes overlap on each axis; all positive means they overlap.</summary>
        internal Vector3 Overlap(Collider other)
        {
            Vector3 d = Center - other.Center, h = Half + other.Half;
            return new Vector3(h.x - Math.Abs(d.x), h.y - Math.Abs(d.y), h.z - Math.Abs(d.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 LocalSize { get { return Vector3.one * (2 * radius); } }
    }

    /// <summary>
    /// No radius or height here: the capsule is a unit box scaled by the object, while Unity's
    /// CapsuleCollider is sized by radius, height and direction.
    /// </summary>
    public class CapsuleCollider : Collider { }

    public class ControllerColliderHit
    {
        public Vector3 normal { get; internal set; }
        public Vector3 moveDirection { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class CharacterController : Collider
    {
        /// <summary>Moves, then pushes out of each solid box along the axis of least overlap.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            CollisionFlags flags = CollisionFlags.None;
            foreach (Collider other in Physics.Solids(this))
            {
                Vector3 o = Overlap(other);
                if (o.x <= 0 || o.y <= 0 || o.z <= 0) continue;
                Vector3 d = Center - other.Center, push;
                if (o.y <= o.x && o.y <= o.z) push = new Vector3(0, Side(d.y, motion.y) * o.y, 0);
                else if (o.x <= o.z) push = new Vector3(Side(d.x, motion.x) * o.x, 0, 0);
                else push = new Vector3(0, 0, Side(d.z, motion.z) * o.z);
                transform.position += push;
                flags |= push.y > 0 ? CollisionFlags.Below : push.y < 0 ? CollisionFlags.Above : CollisionFlags.Sides;
                SendMessage("OnControllerColliderHit", new ControllerColliderHit { normal = push.normalized, moveDirection = motion.normalized }, SendMessageOptions.DontRequireReceiver);
            }
            if (Physics.Solids(this).Any(other => { Vector3 o = Overlap(other); return o.x > 0 && o.z > 0 && o.y > -0.01f && Center.y > other.Center.y; }))
                flags |= CollisionFlags.Below;
            return flags;
        }

        static float Side(float offset, float motion) { return offset != 0 ? Math.Sign(offset) : -Math.Sign(motion); }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        /// <summary>A force acts for one 0.02 s step.</summary>
        public void AddForce(Vector3 force) { velocity += force / mass * Engine.FrameTime; }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
        /// <summary>
        /// Divides by mass alone, unlike Unity, which applies torque through the body's inertia
        /// tensor.
        /// </summary>
        public void AddTorque(float x, float y, float z) { angularVelocity += new Vector3(x, y, z) / mass * Engine.FrameTime; }
    }

    public static class Physics
    {
        /// <summary>
        /// Read-only here, whereas Unity lets scripts set Physics.gravity.
        /// </summary>
        public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<Collider> Solids(Collider self)
        {
            return Colliders().Where(c => !c.isTrigger && c.gameObject != self.gameObject && !IsUnder(c.transform, self.transform));
        }

        static bool IsUnder(Transform t, Transform root)
        {
            for (; t != null; t = t.parent) if (t == root) return true;
            return false;
        }

        static List<Collider> Colliders()
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
        }

        static bool HasBody(GameObject g) { return g.GetComponent<Rigidbody>() != null || g.GetComponent<CharacterController>() != null; }

        /// <summary>Moves rigidbodies, then sends trigger and collision messages for overlaps that start, go on and stop.</summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).Where(b => !b.isKinematic).ToList())
            {
                if (body.useGravity) body.velocity += gravity * Engine.FrameTime;
                body.transform.position += body.velocity * Engine.FrameTime;
                body.transform.Rotate(body.angularVelocity * (Mathf.Rad2Deg * Engine.FrameTime));
            }
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in all)
                foreach (Collider b in all)
                {
                    if (a.id >= b.id || a.gameObject == b.gameObject || !(HasBody(a.gameObject) || HasBody(b.gameObject))) continue;
                    Vector3 o = a.Overlap(b);
                    if (o.x > 0 && o.y > 0 && o.z > 0) now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now.Where(p => !contacts.Contains(p)).ToList())
                Send(a, b, "Enter");
            // Stay and Exit go only to pairs with a trigger, so solid pairs get OnCollisionEnter
            // alone, unlike Unity, which also sends OnCollisionStay and OnCollisionExit.
            foreach ((Collider a, Collider b) in now.Where(p => contacts.Contains(p)).ToList())
                if (a.isTrigger || b.isTrigger) Send(a, b, "Stay");
            foreach ((Collider a, Collider b) in contacts.Where(p => !now.Contains(p)).ToList())
                if (a.isTrigger || b.isTrigger) Send(a, b, "Exit");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Send(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.SendMessage("OnTrigger" + phase, b, SendMessageOptions.DontRequireReceiver);
                b.SendMessage("OnTrigger" + phase, a, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                a.SendMessage("OnCollision" + phase, new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
                b.SendMessage("OnCollision" + phase, new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
