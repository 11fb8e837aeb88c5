// The engine's stand-in: a plain replacement for Unity's loop, scenes and input, written from what
// the game's scripts and the example call. The host program builds the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The loop the engine runs: scenes built in code by the host program, and frames of fixed
    /// simulated time.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Builds each scene by name: makes its objects and sets their fields.
        /// </summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static bool Building;
        internal static string PendingLevel;

        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> _routines = new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>
        /// Simulated seconds since the engine started.
        /// </summary>
        internal static float Now { get; private set; }

        /// <summary>
        /// Destroys the scene there is, builds the named one, then sends Awake.
        /// </summary>
        public static void Load(string scene)
        {
            foreach (GameObject old in Objects)
            {
                old.Destroyed = true;
                old.Components.ForEach(c => c.Destroyed = true);
            }
            Objects.Clear();
            _routines.Clear();
            Application.loadedLevelName = scene;

            Building = true;
            Scenes[scene]();
            Building = false;

            foreach (GameObject created in Objects.ToArray())
                created.Awaken();
        }

        /// <summary>
        /// One frame: Start where due, the collisions, Update, the coroutines whose wait is over,
        /// then a level load asked for.
        /// </summary>
        public static void Frame(float horizontal = 0f, KeyCode key = KeyCode.None, Action collisions = null)
        {
            Input.Set(horizontal, key);

            foreach (Component component in Live().Where(c => !c.Started).ToArray())
            {
                component.Started = true;
                Send(component, "Start");
            }

            collisions?.Invoke();

            foreach (Component component in Live().ToArray())
            {
                if (component.gameObject.Active && !component.Destroyed)
                    Send(component, "Update");
            }

            foreach (var waiting in _routines.Where(r => r.due <= Now + 0.001f).ToArray())
            {
                _routines.Remove(waiting);
                if (!waiting.owner.Destroyed)
                    Resume(waiting.owner, waiting.routine);
            }

            Now += Time.deltaTime;

            if (PendingLevel != null)
            {
                string level = PendingLevel;
                PendingLevel = null;
                Load(level);
            }
        }

        /// <summary>
        /// Sends OnCollisionEnter2D to both objects, each told of the other.
        /// </summary>
        public static void Collide(GameObject a, GameObject b, Vector2 point)
        {
            foreach (Component component in a.Components.ToArray())
                Send(component, "OnCollisionEnter2D", new Collision2D(b, point));
            foreach (Component component in b.Components.ToArray())
                Send(component, "OnCollisionEnter2D", new Collision2D(a, point));
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (Guard(routine.MoveNext))
                _routines.Add((owner, routine, Now + ((routine.Current as WaitForSeconds)?.Seconds ?? 0f)));
        }

        /// <summary>
        /// Calls the script's method of that name, with the argument when it declares one; an
        /// exception is printed and the game goes on, as in the engine.
        /// </summary>
        internal static void Send(Component component, string message, object argument = null)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                Guard(() => method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument }) == null);
        }

        internal static IEnumerable<Component> Live()
        {
            return Objects.Where(o => o.Active).SelectMany(o => o.Components);
        }

        private static bool Guard(Func<bool> call)
        {
            try
            {
                return call();
            }
            catch (Exception e)
            {
                Exception cause = (e as TargetInvocationException)?.InnerException ?? e;
                Console.WriteLine("{0}: {1}", cause.GetType().Name, cause.Message);
                return false;
            }
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// Loads the scene at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.PendingLevel = name;
        }
    }

    public enum KeyCode
    {
        None,
        Return,
        Space,
        Mouse0
    }

    /// <summary>
    /// What the host program set for this frame.
    /// </summary>
    public static class Input
    {
        private static float _horizontal;
        private static KeyCode _key;

        public static bool anyKeyDown
        {
            get { return _key != KeyCode.None; }
        }

        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? _horizontal : 0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _key == key;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return _key == KeyCode.Mouse0 + button;
        }

        internal static void Set(float horizontal, KeyCode key)
        {
            _horizontal = horizontal;
            _key = key;
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return 0.1f; }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
