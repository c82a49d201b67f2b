// Stand-in for the Unity engine (UnityEngine.Physics, Ray, RaycastHit, LayerMask, Collider, BoxCollider: no physics engine; a ray hits only what the host's Input.Tap holds a finger on, unless it is hidden or its collider is disabled; trigger colliders report OnTriggerEnter/OnTriggerExit when boxes start/stop overlapping), written from this project's callers.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        internal Vector3 origin;
        internal Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        internal Collider colliderValue;
        internal Vector3 pointValue;

        public Transform transform
        {
            get { return colliderValue == null ? null : colliderValue.transform; }
        }

        public Vector3 point
        {
            get { return pointValue; }
        }
    }

    public struct LayerMask
    {
        int mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.mask = intVal;
            return m;
        }
    }

    public static class Physics
    {
        internal static readonly List<Collider> colliders = new List<Collider>();
        static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

        // The physics step (before Update): a trigger and another collider whose boxes begin to overlap get OnTriggerEnter, once they part OnTriggerExit, each told of the other.
        internal static void Simulate()
        {
            colliders.RemoveAll(c => c.destroyed);
            List<Collider> live = colliders.FindAll(c => c.enabled && c.gameObject.activeInHierarchy);
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i];
                    Collider b = live[j];
                    // No Rigidbody is needed here, while Unity raises trigger events only when at
                    // least one of the two has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
                    {
                        now.Add(new KeyValuePair<Collider, Collider>(a, b));
                    }
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in now)
            {
                if (!contacts.Contains(pair))
                {
                    Tell(pair.Key, pair.Value, Message.OnTriggerEnter);
                    Tell(pair.Value, pair.Key, Message.OnTriggerEnter);
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in contacts)
            {
                if (!now.Contains(pair) && !pair.Key.destroyed && !pair.Value.destroyed)
                {
                    Tell(pair.Key, pair.Value, Message.OnTriggerExit);
                    Tell(pair.Value, pair.Key, Message.OnTriggerExit);
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Tell(Collider self, Collider other, Message message)
        {
            if (self.destroyed || other.destroyed)
            {
                return;
            }
            foreach (MonoBehaviour b in self.gameObject.GetComponents<MonoBehaviour>())
            {
                if (!b.destroyed && b.awakeSent)
                {
                    b.Send(message, other);
                }
            }
        }

        internal static void Clear()
        {
            colliders.Clear();
            contacts.Clear();
        }

        /// <summary>
        /// maxDistance and layerMask are ignored, and the hit point is the object's position
        /// instead of the surface point that Unity reports.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            GameObject target = Input.Tapped;
            if (target == null || !target.activeInHierarchy)
            {
                return false;
            }
            Collider c = target.GetComponent<Collider>();
            if (c == null)
            {
                // An object without a collider gets a BoxCollider added and is hit, while Unity's
                // Raycast never hits an object that has no collider.
                c = target.AddComponent<BoxCollider>();
            }
            if (!c.enabled)
            {
                return false;
            }
            hitInfo.colliderValue = c;
            hitInfo.pointValue = target.transform.position;
            return true;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        protected Collider()
        {
            Physics.colliders.Add(this);
        }

        internal abstract bool Overlaps(Collider other);
    }

    public class BoxCollider : Collider
    {
        // a unit box (Unity's default size) at the object, scaled with it
        void WorldBox(out Vector3 min, out Vector3 max)
        {
            // The box stays axis-aligned and ignores the object's rotation, unlike Unity's
            // BoxCollider, which turns with its transform.
            Vector3 half = transform.lossyScale * 0.5f;
            half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
            min = transform.position - half;
            max = transform.position + half;
        }

        internal override bool Overlaps(Collider other)
        {
            BoxCollider box = other as BoxCollider;
            if (box == null)
            {
                return false;
            }
            Vector3 aMin, aMax, bMin, bMax;
            WorldBox(out aMin, out aMax);
            box.WorldBox(out bMin, out bMax);
            return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y && aMin.z <= bMax.z && aMax.z >= bMin.z;
        }
    }
}
