// Stand-in for the Unity engine: the scene, the frame loop and the host's calls (a fresh scene, prefabs, the
// pointer, one frame). A frame is 0.02 s: FixedUpdate, physics, Update, then the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
        internal static int frameCount;

        /// <summary>Every object of the running scene, in the order that it was made.</summary>
        public static IReadOnlyList<GameObject> objects => scene;

        public static void NewScene()
        {
            scene.Clear();
            doomed.Clear();
            touching.Clear();
            frameCount = 0;
            Input.mousePosition = new Vector3(0f, 0f, 0f);
            Input.down = Input.up = Input.held = false;
        }

        /// <summary>Takes an object and its children out of the scene, to be a template that scripts instantiate.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            prefab.inScene = false;
            scene.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                MakePrefab(child.gameObject);
            }
        }

        public static void Press(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.down = Input.held = true;
        }

        public static void Release()
        {
            Input.up = true;
            Input.held = false;
        }

        public static void Frame()
        {
            foreach (MonoBehaviour script in Active<MonoBehaviour>())
            {
                Call(script, "FixedUpdate");
            }
            foreach (Rigidbody body in Active<Rigidbody>())
            {
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            Collide();
            foreach (MonoBehaviour script in Active<MonoBehaviour>())
            {
                Call(script, "Update");
            }
            Input.down = Input.up = false;
            foreach (GameObject gone in doomed)
            {
                gone.transform.parent?.children.Remove(gone.transform);
                Leave(gone);
            }
            doomed.Clear();
            frameCount++;
        }

        internal static void Destroy(GameObject gameObject)
        {
            gameObject.destroyed = true;
            doomed.Add(gameObject);
        }

        static void Leave(GameObject gameObject)
        {
            scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Leave(child.gameObject);
            }
        }

        internal static List<T> Active<T>() where T : Component => scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>Two colliders of different root objects that have just begun to overlap tell the scripts on both.</summary>
        static void Collide()
        {
            // Unlike Unity, which sends collision messages only when at least one of the pair has
            // a Rigidbody, this stub tells any two overlapping spheres with different roots.
            List<SphereCollider> colliders = Active<SphereCollider>();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i];
                    SphereCollider b = colliders[j];
                    if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || Root(a.transform) == Root(b.transform)
                        || (a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Tell(a.gameObject, b.gameObject);
                        Tell(b.gameObject, a.gameObject);
                    }
                }
            }
            touching = now;
        }

        static Transform Root(Transform transform) => transform.parent == null ? transform : Root(transform.parent);

        static void Tell(GameObject target, GameObject other)
        {
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
            {
                Call(script, "OnCollisionEnter", new Collision { gameObject = other });
            }
        }

        /// <summary>Runs a script's method found by name, as Unity does, after its Start if it has not started.</summary>
        static void Call(MonoBehaviour script, string method, params object[] arguments)
        {
            if (!script.gameObject.activeInHierarchy)
            {
                return;
            }
            // Awake and OnEnable are never called in this stub, unlike Unity, which calls them
            // before Start when a script becomes active.
            if (!script.started)
            {
                script.started = true;
                Invoke(script, "Start");
            }
            if (script.gameObject.activeInHierarchy)
            {
                Invoke(script, method, arguments);
            }
        }

        static void Invoke(MonoBehaviour script, string method, params object[] arguments)
        {
            MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s, unlike Unity, where deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;

        public static float time => Engine.frameCount * 0.02f;
    }

    public static class Input
    {
        internal static bool down;
        internal static bool up;
        internal static bool held;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        public static bool GetMouseButton(int button) => button == 0 && held;

        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 × 1080, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width => 1920;

        public static int height => 1080;
    }
}
