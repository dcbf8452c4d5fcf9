// Stand-in for the Unity engine, which can't be had here: only the members that src/ and example/
// call, doing what the game's scripts rely on. EngineHost plays the engine's own loop: the scenes
// it lists, loading them, and running frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object tests false, as in Unity.
        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The cast means a component passed here throws; Unity accepts a component and keeps its
        /// whole GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (activeInHierarchy)
                EngineHost.Wake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                EngineHost.Toggle(this, value);
        }
    }

    public class Component : Object
    {
        internal bool awake, live, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// This is a plain field, so a child keeps its own value when its parent moves, unlike
        /// Unity's world-space position.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Only a flag here: setting it has no other effect, whereas Unity calls OnEnable or
        /// OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add((EngineHost.time + time, this, methodName));
        }
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Quaternion(float x, float y, float z, float w);

    public class HideInInspector : Attribute { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true once set; in Unity it turns false when the clip ends.
            isPlaying = true;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and vanish with the process; Unity saves them to disk.
        /// </summary>
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            EngineHost.Load(name);
        }
    }

    public static class EngineHost
    {
        // The scenes of the build settings, each making its objects as its scene file would.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static double time;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(double at, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        private static readonly List<Component> starting = new List<Component>();
        private static bool loading;

        // The old scene's objects go, but for those kept, then the new scene's are made and woken.
        public static void Load(string scene)
        {
            if (!scenes.ContainsKey(scene))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Destroy(false);
            loading = true;
            scenes[scene]();
            loading = false;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy)
                    foreach (Component component in go.components.ToArray())
                        Wake(component);
            }
        }

        // Every object goes, the kept ones too, for a fresh start.
        public static void Reset()
        {
            Destroy(true);
        }

        // Starts what is new, then moves game time on and calls the invokes that fall due.
        public static void Frame(float seconds)
        {
            // A frame here runs only Start and due invokes; no Update or LateUpdate is called,
            // unlike a Unity frame.
            foreach (Component component in starting.ToArray())
            {
                if (component.live)
                {
                    starting.Remove(component);
                    component.started = true;
                    Call(component, "Start");
                }
            }
            time += seconds;
            for (var due = Due(); due.target != null; due = Due())
            {
                invokes.Remove(due);
                if (!due.target.destroyed)
                    Call(due.target, due.method);
            }
        }

        private static (double at, MonoBehaviour target, string method) Due()
        {
            return invokes.Where(i => i.at <= time).OrderBy(i => i.at).FirstOrDefault();
        }

        internal static void Wake(Component component)
        {
            if (loading)
                return;
            if (!component.awake)
            {
                component.awake = true;
                Call(component, "Awake");
            }
            if (!component.live)
            {
                component.live = true;
                Call(component, "OnEnable");
            }
            if (!component.started && !starting.Contains(component))
                starting.Add(component);
        }

        private static void Sleep(Component component)
        {
            if (component.live)
            {
                component.live = false;
                Call(component, "OnDisable");
            }
        }

        internal static void Toggle(GameObject go, bool on)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (on)
                    Wake(component);
                else
                    Sleep(component);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                    Toggle(child.gameObject, on);
            }
        }

        private static void Destroy(bool all)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.kept && !all)
                    continue;
                // Unloading calls OnDisable but never OnDestroy, which Unity calls on components
                // that had been active.
                foreach (Component component in go.components)
                {
                    Sleep(component);
                    component.destroyed = true;
                    starting.Remove(component);
                }
                go.destroyed = true;
                objects.Remove(go);
            }
        }

        private static void Call(Component component, string method)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            component.GetType().GetMethod(method, flags, null, Type.EmptyTypes, null)?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene loads at once and nothing is returned; Unity's call returns an AsyncOperation
        /// and finishes the load over later frames.
        /// </summary>
        public static void LoadSceneAsync(string sceneName)
        {
            EngineHost.Load(sceneName);
        }
    }
}
