// Stand-in for the engine's physics: gravity, forces and drag on rigidbodies, axis-aligned box
// colliders, trigger and first-contact collision messages. Rotation is not simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        [NonSerialized] internal Vector3 m_velocityChange;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force)
                m_velocityChange += force / mass * Time.fixedDeltaTime;
            else if (mode == ForceMode.Acceleration)
                m_velocityChange += force * Time.fixedDeltaTime;
            else if (mode == ForceMode.Impulse)
                m_velocityChange += force / mass;
            else
                m_velocityChange += force;
        }
    }

    public class Collider : Component
    {
        static int s_nextId;
        [NonSerialized] int m_id;

        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal int Id { get { return m_id != 0 ? m_id : (m_id = ++s_nextId); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 s = Vector3.Scale(size, scale);
                return new Bounds(transform.position + Vector3.Scale(center, scale), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> s_triggers = new HashSet<(Collider, Collider)>();

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!rb.isKinematic)
                {
                    rb.velocity += rb.m_velocityChange;
                    if (rb.useGravity)
                        rb.velocity += gravity * dt;
                    rb.velocity *= Mathf.Clamp01(1 - rb.drag * dt);
                    rb.transform.position += rb.velocity * dt;
                }
                rb.m_velocityChange = Vector3.zero;
            }

            List<Collider> colliders = new List<Collider>(Object.FindObjectsOfType<Collider>());
            colliders.RemoveAll(c => !c.enabled);
            Dictionary<Collider, Rigidbody> bodies = new Dictionary<Collider, Rigidbody>();
            foreach (Collider c in colliders)
                bodies[c] = c.GetComponentInParent<Rigidbody>();
            HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
            HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();
            foreach (Collider a in colliders)
            {
                Rigidbody body = bodies[a];
                if (body == null)
                    continue;
                foreach (Collider b in colliders)
                {
                    Rigidbody other = bodies[b];
                    if (b == a || other == body)
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (Overlap(a.bounds, b.bounds, out Vector3 unused))
                            triggers.Add(a.Id < b.Id ? (a, b) : (b, a));
                    }
                    else if (!body.isKinematic && (other == null || other.isKinematic) && Overlap(a.bounds, b.bounds, out Vector3 push))
                    {
                        // Only a non-kinematic body is pushed out, and only from a collider with
                        // no body or a kinematic one, so two dynamic bodies pass through each
                        // other here, unlike Unity, which makes them collide.
                        body.transform.position += push;
                        Vector3 v = body.velocity;
                        if (push.x != 0 && v.x * push.x < 0) v.x = 0;
                        if (push.y != 0 && v.y * push.y < 0) v.y = 0;
                        if (push.z != 0 && v.z * push.z < 0) v.z = 0;
                        body.velocity = v;
                        contacts.Add((a, b));
                    }
                }
            }

            foreach ((Collider a, Collider b) in contacts)
            {
                if (s_contacts.Contains((a, b)))
                    continue;
                bodies[a].gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b, gameObject = b.gameObject });
                b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a, gameObject = a.gameObject });
            }
            s_contacts = contacts;

            // Only enter and exit are sent: this stub has no OnTriggerStay, which Unity sends on
            // every physics step while a pair keeps overlapping.
            foreach ((Collider a, Collider b) in triggers)
            {
                if (s_triggers.Contains((a, b)))
                    continue;
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
            foreach ((Collider a, Collider b) in s_triggers)
            {
                if (triggers.Contains((a, b)) || !colliders.Contains(a) || !colliders.Contains(b))
                    continue;
                a.gameObject.SendMessage("OnTriggerExit", b);
                b.gameObject.SendMessage("OnTriggerExit", a);
            }
            s_triggers = triggers;
        }

        // True when the boxes overlap; push is the shortest move of a out of b.
        static bool Overlap(Bounds a, Bounds b, out Vector3 push)
        {
            push = Vector3.zero;
            float[] up = { b.max.x - a.min.x, b.max.y - a.min.y, b.max.z - a.min.z };
            float[] down = { a.max.x - b.min.x, a.max.y - b.min.y, a.max.z - b.min.z };
            float[] move = new float[3];
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (up[i] <= 0 || down[i] <= 0)
                    return false;
                move[i] = up[i] < down[i] ? up[i] : -down[i];
                if (Math.Abs(move[i]) < Math.Abs(move[axis]))
                    axis = i;
            }
            push = new Vector3(axis == 0 ? move[0] : 0, axis == 1 ? move[1] : 0, axis == 2 ? move[2] : 0);
            return true;
        }
    }
}
