// Stand-in for the Unity engine's physics (Rigidbody, colliders, Collision, Physics.Raycast),
// written from what the game's scripts call. It is plain: no gravity and no contact detection;
// a body moves by its velocity each fixed step, and the host delivers contacts (Host.cs).
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 centerOfMass;
        public RigidbodyConstraints constraints;

        /// <summary>The force acts over one fixed step.</summary>
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force * (Time.fixedDeltaTime / mass);
        }

        /// <summary>
        /// Drag, angular drag and constraints are ignored here, where Unity applies them in each
        /// physics step.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic) return;
            transform.position += velocity * dt;
            if (angularVelocity.sqrMagnitude > 0f) transform.rotation = Quaternion.Euler(angularVelocity * (Mathf.Rad2Deg * dt)) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CapsuleCollider : Collider
    {
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    /// <summary>What one side of a contact learns of the other.</summary>
    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider?.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        // Tests the ray against the boxes of active BoxColliders (rotation ignored); the nearest hit
        // on a layer in the mask wins.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            bool found = false;
            foreach (var go in Loop.objects.ToArray())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                var box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled) continue;
                Vector3 half = Vector3.Scale(box.size, go.transform.lossyScale) * 0.5f;
                // The box center is added in world units, neither scaled nor rotated, where Unity
                // transforms it with the object.
                Vector3 c = go.transform.position + box.center;
                if (Enter(ray, c - half, c + half, out float distance) && distance <= best)
                {
                    best = distance;
                    found = true;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, collider = box };
                }
            }
            return found;
        }

        static bool Enter(Ray ray, Vector3 min, Vector3 max, out float distance)
        {
            float near = 0f, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
                if (near > far) return false;
            }
            // An origin inside the box gives a hit at distance 0, where Unity's Raycast does not
            // detect a collider the ray starts inside.
            distance = near;
            return true;
        }
    }
}
