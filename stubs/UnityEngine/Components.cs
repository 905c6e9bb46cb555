// A plain stand-in for the Unity engine, written from what the game's scripts call: values,
// physics, rendering and sound components. Not Unity's own code; sound has no device.
using System;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return $"({x:0.##}, {y:0.##}, {z:0.##})";
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        /// <summary>
        /// Keeps the given angles unchanged, unlike Unity, which stores a rotation and gives
        /// eulerAngles back within 0 to 360.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92f, 0.016f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity += force * (Time.deltaTime / mass);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool isVisible { get; internal set; }

        internal override string Show()
        {
            return isVisible ? "visible" : "not visible";
        }
    }

    /// <summary>
    /// Made here with new and just a name; Unity creates sprites through Sprite.Create.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        internal override string Show()
        {
            return "sprite " + (sprite is null ? "none" : sprite.name) + ", " + base.Show();
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// A new camera is orthographic here; in Unity a newly added camera is perspective.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float aspect = 1f;
    }

    public class Animator : Behaviour
    {
    }

    public class AudioSource : Component
    {
        float level = 1f;
        public bool isPlaying { get; private set; }

        // Stays within 0 and 1.
        public float volume
        {
            get { return level; }
            set { level = Math.Clamp(value, 0f, 1f); }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        internal override string Show()
        {
            return isPlaying ? "playing at " + volume.ToString("0.##") : null;
        }
    }
}
