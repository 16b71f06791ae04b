// A stand-in for the Unity engine: raycasts against sphere colliders, rigidbodies and sound. The stand-in
// speaker writes the name of each clip played to the console.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
        }

        // The nearest active sphere that the ray enters in front of its origin; a ray that starts inside a sphere does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction = direction / (float)Math.Sqrt(Vector3.Dot(direction, direction));
            foreach (var o in Engine.objects)
            {
                var sphere = o.GetComponent<SphereCollider>();
                if (!o.activeSelf || !sphere)
                {
                    continue;
                }
                var toCentre = o.transform.position - origin;
                float along = Vector3.Dot(toCentre, direction);
                float reach = sphere.radius * sphere.radius - (Vector3.Dot(toCentre, toCentre) - along * along);
                float enter = along - (float)Math.Sqrt(reach);
                if (reach >= 0 && enter > 0 && enter <= maxDistance && (!hitInfo.transform || enter < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { transform = o.transform, point = origin + direction * enter, distance = enter, rigidbody = o.GetComponent<Rigidbody>() };
                }
            }
            return hitInfo.transform;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
        public float distance;
        public Rigidbody rigidbody;
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        // An impulse changes the velocity at once; a force acts over this frame's Time.deltaTime.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity = velocity + force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            AddForce(force);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("PlayOneShot: " + clip.name);
        }
    }
}
