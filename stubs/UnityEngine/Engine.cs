// A plain stand-in for the Unity engine, written from what the game's scripts call: the frame
// loop, physics, visibility, input, time, random numbers, logging and scenes. Not Unity's own code.
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The engine's own part, for the start: registered scenes, frames and the screen as text.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly Dictionary<int, Action> builds = new Dictionary<int, Action>();
        static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        internal static int scene_index;
        internal static int? pending_scene;
        public static bool quitting;

        public static void Register(int index, Action build)
        {
            builds[index] = build;
        }

        // A prefab is an asset: never ticked, found or shown.
        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
        }

        /// <summary>
        /// Destroys every object of the running scene, runs the build step of that index, then
        /// wakes the whole scene and lets the cameras see it.
        /// </summary>
        public static void Load(int index)
        {
            foreach (var obj in objects.ToList())
            {
                Remove(obj);
            }
            touching.Clear();
            quitting = false;
            scene_index = index;
            builds[index]();
            Wake();
            See();
        }

        public static void Frame()
        {
            if (quitting)
            {
                return;
            }
            foreach (var behaviour in Behaviours().Where(b => !b.started && Live(b)))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Step();
            // Live is asked at each call, so an object hidden earlier in the frame is skipped.
            foreach (var behaviour in Behaviours().Where(b => b.started && Live(b)))
            {
                Send(behaviour, "Update");
            }
            foreach (var obj in doomed.ToList())
            {
                Remove(obj);
            }
            doomed.Clear();
            if (pending_scene is int next)
            {
                pending_scene = null;
                Load(next);
            }
            See();
            Input.down.Clear();
        }

        // Each active object: its name, position, scale, and what its components show.
        public static string Screen()
        {
            return string.Join("\n", objects.Where(o => o.activeInHierarchy).Select(o => string.Join("; ",
                new[] { o.name + " at " + o.transform.position + " scale " + o.transform.localScale }
                .Concat(o.components.Select(c => c.Show()).Where(s => s != null)))));
        }

        internal static void Wake()
        {
            foreach (var behaviour in Behaviours().Where(b => !b.awake && b.gameObject.activeInHierarchy))
            {
                behaviour.awake = true;
                Send(behaviour, "Awake");
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(Behaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }

        static void Remove(GameObject obj)
        {
            if (!objects.Remove(obj))
            {
                return;
            }
            foreach (var behaviour in obj.components.OfType<MonoBehaviour>().Where(b => b.awake))
            {
                Send(behaviour, "OnDestroy");
            }
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
        }

        /// <summary>
        /// Moves the rigidbodies; a solid body stops where it would enter a solid collider that
        /// has no rigidbody. Boxes that begin to overlap, one of them a trigger, get OnTriggerEnter.
        /// </summary>
        static void Step()
        {
            var live = objects.Where(o => o.activeInHierarchy).ToList();
            var boxes = live.SelectMany(o => o.components.OfType<BoxCollider>()).ToList();
            foreach (var body in live.SelectMany(o => o.components.OfType<Rigidbody>()))
            {
                if (body.useGravity)
                {
                    body.velocity += gravity * Time.deltaTime;
                }
                var from = body.transform.position;
                body.transform.position += body.velocity * Time.deltaTime;
                var box = body.GetComponent<BoxCollider>();
                if (box is not null && !box.isTrigger && boxes.Any(b => !b.isTrigger && b.GetComponent<Rigidbody>() is null && Overlap(box, b)))
                {
                    body.transform.position = from;
                    body.velocity = new Vector3(0f, 0f, 0f);
                }
            }
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var pair = (boxes[i], boxes[j]);
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && Overlap(boxes[i], boxes[j]) && now.Add(pair) && !touching.Contains(pair))
                    {
                        boxes[i].gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, "OnTriggerEnter", boxes[j]));
                        boxes[j].gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, "OnTriggerEnter", boxes[i]));
                    }
                }
            }
            touching = now;
        }

        // Boxes of the given size centred on their transforms, in x and y: the game is 2D.
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            var pa = a.transform.position;
            var pb = b.transform.position;
            return Math.Abs(pa.x - pb.x) * 2f < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2f < a.size.y + b.size.y;
        }

        // A renderer is visible while it is shown and its position lies in the view of a camera.
        static void See()
        {
            var cameras = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Camera>()).Where(c => c.enabled && c.orthographic).ToList();
            foreach (var obj in objects)
            {
                foreach (var renderer in obj.components.OfType<Renderer>())
                {
                    var p = obj.transform.position;
                    renderer.isVisible = obj.activeInHierarchy && renderer.enabled && cameras.Any(c =>
                        Math.Abs(p.x - c.transform.position.x) <= c.orthographicSize * c.aspect && Math.Abs(p.y - c.transform.position.y) <= c.orthographicSize);
                }
            }
        }
    }

    public enum KeyCode
    {
        Space, E, Q, W, LeftArrow, RightArrow, Escape
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // For the start: holds a key down or lets it go. A new hold counts as pressed this frame.
        public static void Hold(KeyCode key, bool on)
        {
            if (!on)
            {
                held.Remove(key);
            }
            else if (held.Add(key))
            {
                down.Add(key);
            }
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKey(string name)
        {
            return GetKey(Enum.Parse<KeyCode>(name, true));
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(Enum.Parse<KeyCode>(name, true));
        }
    }

    public static class Time
    {
        public static readonly float deltaTime = 1f / 60f;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        // The maximum is included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (random.Next((1 << 24) + 1) / (float)(1 << 24));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quitting = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadScene(int index)
        {
            Engine.pending_scene = index;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.scene_index };
        }
    }
}
