// A stand-in for the Unity engine: the frame loop that the player and the tests drive, in game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static bool loading;
        internal static double time;
        internal static int frameCount;
        internal static float deltaTime;
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static int pendingScene = -1;
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        /// <summary>Builds scene N; set by the player. SceneManager.LoadScene calls it after tearing down.</summary>
        public static Action<int> SceneBuilder;
        /// <summary>The exceptions that scripts threw, in order; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Where Application.persistentDataPath points.</summary>
        public static string DataPath;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitCalled;

        /// <summary>Game objects created from here to EndLoad get no messages until EndLoad.</summary>
        public static void BeginLoad() { loading = true; }

        /// <summary>OnEnable for every active script, in creation order, as a scene load does.</summary>
        public static void EndLoad()
        {
            loading = false;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.gameObject.activeInHierarchy) b.Enabled();
            }
        }

        /// <summary>Destroys every object, coroutine and pending event: a fresh engine (tests, scene loads).</summary>
        public static void Clear()
        {
            foreach (GameObject g in AllObjects())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            Animator.events.Clear();
            pendingScene = -1;
        }

        public static void LoadScene(int index)
        {
            Clear();
            if (SceneBuilder != null) SceneBuilder(index);
        }

        /// <summary>Takes an object out of the scene: a prefab that only Instantiate copies.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            roots.Remove(prefab);
            foreach (MonoBehaviour b in prefab.GetComponentsInChildren<MonoBehaviour>(true)) behaviours.Remove(b);
        }

        internal static void RequestScene(int index) { pendingScene = index; }

        public static List<GameObject> AllObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject g in roots.ToArray()) Collect(g, all);
            return all;
        }
        static void Collect(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (Transform child in g.transform.children) Collect(child.gameObject, all);
        }

        public static T[] FindAll<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject g in AllObjects())
            {
                foreach (Component c in g.components)
                {
                    if (c is T) found.Add((T)c);
                }
            }
            return found.ToArray();
        }

        /// <summary>A finger touches the screen at (x, y) during the next frame.</summary>
        public static void Touch(float x, float y)
        {
            touches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
        }
        /// <summary>A key goes down during the next frame.</summary>
        public static void Key(KeyCode key) { keysDown.Add(key); }

        /// <summary>Runs the given seconds of game time in frames of step seconds.</summary>
        public static void Run(float seconds, float step = 0.05f)
        {
            double end = time + seconds;
            while (time < end - 1e-6) Frame((float)Math.Min(step, end - time));
        }

        /// <summary>One frame: Start where due, Update, coroutines, animation events, OnGUI, destroys.</summary>
        public static void Frame(float dt)
        {
            frameCount++;
            deltaTime = dt * Time.timeScale;
            time += deltaTime;
            MonoBehaviour[] live = behaviours.ToArray();
            foreach (MonoBehaviour b in live)
            {
                if (!b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // Update is the only update message in this stub; Unity also calls LateUpdate every
            // frame and FixedUpdate every physics step, and neither is ever sent here.
            foreach (MonoBehaviour b in live)
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "Update");
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || (c.waitingOn != null && !c.waitingOn.done) || c.readyFrame > frameCount || c.resumeAt > time) continue;
                c.waitingOn = null;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            Animator.Fire();
            // OnGUI runs once a frame here, unlike Unity, which calls it at least twice a frame,
            // once for each GUI event such as layout and repaint, plus once per input event.
            foreach (MonoBehaviour b in live)
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "OnGUI");
            }
            FlushDestroys();
            touches.Clear();
            keysDown.Clear();
            if (pendingScene >= 0) LoadScene(pendingScene);
        }

        /// <summary>Sends a message that every script of the scene may have (OnApplicationFocus, OnApplicationQuit).</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy) Call(b, message, args);
            }
        }

        /// <summary>
        /// Scripts removed here get neither OnDisable nor OnDestroy, unlike Unity, which sends both
        /// when it destroys an enabled script or its object.
        /// </summary>
        internal static void FlushDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                Object o = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                if (o.destroyed) continue;
                if (o is GameObject)
                {
                    GameObject g = (GameObject)o;
                    if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                    roots.Remove(g);
                    Kill(g);
                }
                else
                {
                    Component c = (Component)o;
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) Kill(child.gameObject);
        }

        /// <summary>Calls a message by name, as Unity does, and keeps what it throws.</summary>
        internal static object Call(MonoBehaviour target, string method, params object[] args)
        {
            string key = target.GetType().FullName + "." + method + "/" + args.Length;
            MethodInfo m;
            if (!messages.TryGetValue(key, out m))
            {
                for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                {
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == method && candidate.GetParameters().Length == args.Length) m = candidate;
                    }
                }
                messages[key] = m;
            }
            if (m == null) return null;
            object result = null;
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            if (result is IEnumerator) target.StartCoroutine((IEnumerator)result);
            return result;
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
        }

        internal static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    return;
                }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    c.done = true;
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    c.stack.Push((IEnumerator)y);
                    continue;
                }
                c.readyFrame = frameCount + 1;
                c.resumeAt = 0;
                if (y is WaitForSeconds) c.resumeAt = time + ((WaitForSeconds)y).seconds - 1e-6;
                if (y is Coroutine) c.waitingOn = (Coroutine)y;
                return;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static int frameCount { get { return Engine.frameCount; } }
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>
    /// Holds only position and phase, unlike Unity's Touch, which also carries fingerId,
    /// deltaPosition, tapCount and more.
    /// </summary>
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount { get { return Engine.touches.Count; } }
        public static Touch GetTouch(int index) { return Engine.touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    /// <summary>
    /// Only four keys, numbered 0 to 3, unlike Unity's KeyCode, which has many more with other
    /// values, such as 27 for Escape and 97 for A.
    /// </summary>
    public enum KeyCode { None, A, Y, Escape }
}
