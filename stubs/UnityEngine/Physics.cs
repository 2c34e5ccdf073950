// Stand-in for the Unity engine: a camera that looks straight down, sphere colliders, raycasts and rigidbodies.
using System;

namespace UnityEngine
{
    /// <summary>Orthographic, looking straight down along -y; screen x is world x and screen y is world z.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        public static Camera main => Engine.Active<Camera>().Find(c => c.gameObject.tag == "MainCamera");

        float unitsPerPixel => 2f * orthographicSize / Screen.height;

        public Ray ScreenPointToRay(Vector3 pixel)
        {
            Vector3 centre = transform.position;
            var origin = new Vector3(centre.x + (pixel.x - Screen.width / 2f) * unitsPerPixel, centre.y, centre.z + (pixel.y - Screen.height / 2f) * unitsPerPixel);
            return new Ray(origin, new Vector3(0f, -1f, 0f));
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 centre = transform.position;
            return new Vector3(Screen.width / 2f + (world.x - centre.x) / unitsPerPixel, Screen.height / 2f + (world.z - centre.z) / unitsPerPixel, centre.y - world.y);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The nearest collider on the ray among active objects, passing over layer 2 (Ignore Raycast).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (SphereCollider sphere in Engine.Active<SphereCollider>())
            {
                Vector3 offset = ray.origin - sphere.transform.position;
                float along = offset.x * ray.direction.x + offset.y * ray.direction.y + offset.z * ray.direction.z;
                float square = along * along - (offset.x * offset.x + offset.y * offset.y + offset.z * offset.z) + sphere.radius * sphere.radius;
                if (sphere.gameObject.layer == 2 || square < 0f)
                {
                    continue;
                }
                float distance = -along - (float)Math.Sqrt(square);
                if (distance < 0f)
                {
                    distance = -along + (float)Math.Sqrt(square);
                }
                if (distance >= 0f && distance < nearest)
                {
                    nearest = distance;
                    hit.transform = sphere.transform;
                }
            }
            return hit.transform != null;
        }
    }

    /// <summary>The one kind of collider, centred on its object; its scale is not applied.</summary>
    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>Mass 1, no gravity or drag: force adds force x 0.02 to the velocity, and each step moves the object by it.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(float x, float y, float z) => velocity = velocity + new Vector3(x, y, z) * Time.deltaTime;
    }
}
