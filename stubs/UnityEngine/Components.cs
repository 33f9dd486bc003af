// A stand-in for the Unity engine: the engine's components. Nothing is drawn or heard; each keeps
// the values that the scripts set, and the few that act (camera, raycast, animator events, audio
// records) do what the scripts rely on.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }
    public class GUISkin : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public int sortingOrder;
        public int sortingLayerID;
        public string sortingLayerName = "Default";
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }


    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                // This stub returns the camera of the object tagged MainCamera without checking
                // that the camera is enabled, while Unity returns only an enabled camera with that
                // tag.
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }

        // One screen unit is one world unit.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Collider2D : Behaviour
    {
        /// <summary>The collider's size around its object's position; the scene sets it.</summary>
        public Vector2 size = new Vector2(1, 1);
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public class BoxCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>The enabled collider on a masked layer whose bounds hold the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // This stub ignores direction and distance and hits whichever matching collider it
            // finds first that holds the origin, while Unity casts a ray along the direction for
            // that distance.
            foreach (Collider2D c in Engine.FindAll<Collider2D>())
            {
                if (c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.Contains(origin))
                {
                    return new RaycastHit2D { collider = c };
                }
            }
            return new RaycastHit2D();
        }
    }

    public class Animator : Behaviour
    {
        struct AnimationEvent
        {
            public string parameter;
            public float delay;
            public string method;
        }
        internal struct DueEvent
        {
            public double at;
            public GameObject target;
            public string method;
        }

        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<AnimationEvent> clipEvents = new List<AnimationEvent>();
        internal static readonly List<DueEvent> events = new List<DueEvent>();

        /// <summary>Done by the scene: setting the parameter plays a clip that calls method on this object after delay seconds.</summary>
        public void AddEvent(string parameter, float delay, string method)
        {
            clipEvents.Add(new AnimationEvent { parameter = parameter, delay = delay, method = method });
        }

        /// <summary>
        /// Unity hashes the name with its own function; this stub uses string.GetHashCode, so ids
        /// differ from Unity's.
        /// </summary>
        public static int StringToHash(string name) { return name.GetHashCode(); }

        public void SetTrigger(string name) { Set(name, true); }
        public void SetTrigger(int id) { Set(Named(id), true); }
        public void SetBool(int id, bool value) { Set(Named(id), value); }
        public void SetInteger(string name, int value) { Set(name, value); }
        public int GetInteger(string name) { return parameters.ContainsKey(name) && parameters[name] is int ? (int)parameters[name] : 0; }
        public bool GetBool(string name) { return parameters.ContainsKey(name) && parameters[name] is bool && (bool)parameters[name]; }
        public bool GetBool(int id) { return GetBool(Named(id)); }

        string Named(int id)
        {
            foreach (AnimationEvent e in clipEvents)
            {
                if (StringToHash(e.parameter) == id) return e.parameter;
            }
            foreach (string name in parameters.Keys)
            {
                if (StringToHash(name) == id) return name;
            }
            return id.ToString();
        }

        void Set(string name, object value)
        {
            parameters[name] = value;
            if (value is bool && !(bool)value) return;
            foreach (AnimationEvent e in clipEvents)
            {
                if (e.parameter == name) events.Add(new DueEvent { at = Engine.time + e.delay, target = gameObject, method = e.method });
            }
        }

        internal static void Fire()
        {
            foreach (DueEvent e in events.ToArray())
            {
                if (e.at > Engine.time + 1e-6) continue;
                events.Remove(e);
                if (e.target.activeInHierarchy) e.target.SendMessage(e.method);
            }
        }

        internal override Component Copy()
        {
            Animator copy = new Animator();
            copy.clipEvents.AddRange(clipEvents);
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        /// <summary>What this source has played, in order: the stand-in's record of the sound.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        bool playing;

        /// <summary>
        /// This stub stays playing until Stop is called, while Unity clears isPlaying once a clip
        /// ends.
        /// </summary>
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; played.Add(clip); }
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { played.Add(oneShot); }
        public void Stop() { playing = false; }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }

    public static class Screen
    {
        public static int height = 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class GUI
    {
        /// <summary>
        /// This stub always returns false, while Unity returns true on the frame the button is
        /// clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
    }

    public static class Debug
    {
        /// <summary>
        /// This stub prints nothing, while Unity writes the message to its log.
        /// </summary>
        public static void Log(object message) { }
    }
}
