// Stand-in for the Unity engine's physics, not Unity itself: every collider is a sphere, found by
// rays and overlaps; Engine sends the trigger and collision messages in its physics step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collision
    {
        public readonly GameObject gameObject;

        internal Collision(GameObject gameObject) => this.gameObject = gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int bits) => new LayerMask { value = bits };

        // Each new name gets the next user layer, from 8 on.
        public static int NameToLayer(string layerName) =>
            layers.TryGetValue(layerName, out int layer) ? layer : layers[layerName] = 8 + layers.Count;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        static IEnumerable<Collider> InMask(int layerMask) =>
            Engine.Live<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0);

        // The nearest collider on the ray, skipping any whose sphere holds the ray's start.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
            float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 unit = direction.normalized;
            float nearest = maxDistance;
            foreach (var collider in InMask(layerMask))
            {
                Vector3 toCentre = collider.transform.position - origin;
                float along = Vector3.Dot(toCentre, unit);
                float squared = collider.radius * collider.radius - (Vector3.Dot(toCentre, toCentre) - along * along);
                if (toCentre.magnitude <= collider.radius || along < 0 || squared < 0) continue;
                float distance = along - MathF.Sqrt(squared);
                if (distance > nearest) continue;
                nearest = distance;
                hitInfo.collider = collider;
            }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            InMask(layerMask).Any(c => Vector3.Distance(c.transform.position, position) < radius + c.radius);
    }
}
