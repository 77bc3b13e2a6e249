/*
 * Stand-in for the Unity engine (not the engine itself): rigid bodies moved by forces and gravity at
 * each physics step, box colliders, and ray casts against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        Vector3 force, torque;

        /// <summary>Applied over the next physics step.</summary>
        public void AddForce(Vector3 force) { this.force += force; }

        public void AddTorque(Vector3 torque) { this.torque += torque; }

        /// <summary>The inertia is taken to be the mass.</summary>
        internal void Step(float dt)
        {
            velocity += (force / mass + Physics.gravity) * dt;
            angularVelocity += torque / mass * dt;
            force = torque = Vector3.zero;
            transform.position += velocity * dt;
            transform.rotation = Quaternion.Euler(angularVelocity * (dt * 180 / Mathf.PI)) * transform.rotation;
        }
    }

    /// <summary>A box of the given size around its object's position, for ray tests.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;

        internal bool Hit(Ray ray, float maxDistance)
        {
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            Vector3 p = transform.position;
            float[] center = { p.x, p.y, p.z };
            float[] half = { size.x / 2, size.y / 2, size.z / 2 };
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float min = center[i] - half[i], max = center[i] + half[i];
                if (Math.Abs(direction[i]) < 1e-9f)
                {
                    if (origin[i] < min || origin[i] > max) return false;
                    continue;
                }
                float t1 = (min - origin[i]) / direction[i], t2 = (max - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            return true;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>Every enabled collider on a layer in layerMask that the ray meets within distance.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) => Engine.objects
            .Where(o => (layerMask & (1 << o.layer)) != 0)
            .Select(o => o.GetComponent<Collider>())
            .Where(c => c != null && c.enabled && c.Hit(ray, distance))
            .Select(c => new RaycastHit { collider = c })
            .ToArray();

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
                body.Step(dt);
        }
    }
}
