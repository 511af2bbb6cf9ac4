// Stand-in for the Unity engine (not rebuilt): plain physics. A rigidbody moves by its velocity, with
// no collisions; a collider is a sphere; triggers get OnTriggerStay while a rigidbody's collider
// overlaps them and OnTriggerExit once when it leaves.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;

        internal bool Touches(Vector3 center, float distance) => Vector3.Distance(transform.position, center) <= radius + distance;
    }

    public static class Physics
    {
        internal static HashSet<(Collider trigger, Collider other)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders() => Engine.components.OfType<Collider>().Where(Engine.InScene);

        public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c => c.Touches(position, radius)).ToArray();

        internal static void Step()
        {
            List<Rigidbody> bodies = Engine.components.OfType<Rigidbody>().Where(Engine.InScene).ToList();
            foreach (Rigidbody body in bodies)
            {
                // Velocity is only read here, so a body keeps a constant straight-line speed,
                // whereas a Unity Rigidbody by default also gains gravity on each physics step.
                body.transform.position += body.velocity * Time.deltaTime;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<Collider> triggers = Colliders().Where(c => c.isTrigger).ToList();
            foreach (Collider other in bodies.Select(b => b.GetComponent<Collider>()).Where(c => c != null))
            {
                foreach (Collider trigger in triggers.Where(t => t.gameObject != other.gameObject && t.Touches(other.transform.position, other.radius)))
                {
                    now.Add((trigger, other));
                    // No OnTriggerEnter is ever sent, even on the first step of an overlap, unlike
                    // Unity.
                    Send(trigger, "OnTriggerStay", other);
                }
            }
            foreach ((Collider trigger, Collider other) in touching.Where(p => !now.Contains(p)))
            {
                if (trigger)
                {
                    Send(trigger, "OnTriggerExit", other);
                }
            }
            touching = now;
        }

        static void Send(Collider trigger, string message, Collider other)
        {
            foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().Where(b => b.started && b.enabled).ToList())
            {
                Engine.Send(b, message, other);
            }
        }
    }
}
