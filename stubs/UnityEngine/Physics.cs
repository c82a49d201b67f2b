// Stand-in for the Unity engine (UnityEngine.Physics, Ray, RaycastHit, LayerMask, Collider, BoxCollider: no physics engine; a ray hits only what the host's Input.Tap holds a finger on), written from this project's callers.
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

        public Collider collider
        {
            get { return colliderValue; }
        }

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
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            GameObject target = Input.Tapped;
            if (target == null)
            {
                return false;
            }
            Collider c = target.GetComponent<Collider>();
            if (c == null)
            {
                c = target.AddComponent<BoxCollider>();
            }
            hitInfo.colliderValue = c;
            hitInfo.pointValue = target.transform.position;
            return true;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }
}
