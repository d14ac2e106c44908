// Stand-in for the Unity engine: only the members that the scripts in src/ call, plus the engine's
// part (Engine.Frame, Engine.Reset, Input.SetAxis, Input.PressKey, Application.quitAsked, a settable
// Time.deltaTime) for the example and tests.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Component component in Engine.Components())
            {
                if (component is T)
                    found.Add(component as T);
            }
            return found.ToArray();
        }

        // There are no scene loads here, so everything already survives them.
        public static void DontDestroyOnLoad(Object _target)
        {
        }

        /// <summary>
        /// Removes the object and calls OnDestroy on its components at once, unlike Unity, which
        /// delays destruction until the end of the current frame.
        /// </summary>
        public static void Destroy(GameObject _gameObject)
        {
            GameObject.scene.Remove(_gameObject);
            foreach (Component component in _gameObject.components)
                Engine.Call(component, "OnDestroy");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Sprite : Object
    {
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string name;
        public Transform transform;

        public GameObject(string _name)
        {
            name = _name;
            scene.Add(this);
            transform = AddComponent<Transform>();
        }

        public static GameObject Find(string _name)
        {
            return scene.Find(delegate (GameObject _gameObject) { return _gameObject.name == _name; });
        }

        /// <summary>
        /// No Awake or OnEnable is called on the new component here, unlike Unity, which calls
        /// Awake on an added MonoBehaviour right away.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        public void Translate(Vector3 _translation)
        {
            position = new Vector3(position.x + _translation.x, position.y + _translation.y, position.z + _translation.z);
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        WindowsEditor
    }

    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>
        /// An axis never set gives 0 in this stub, unlike Unity, which throws for an axis not set
        /// up in its input settings.
        /// </summary>
        public static float GetAxis(string _name)
        {
            float value;
            axes.TryGetValue(_name, out value);
            return value;
        }

        public static bool GetKeyDown(KeyCode _key)
        {
            return keysDown.Contains(_key);
        }

        // The engine's part: an axis stays held until set again; a key is down in the next frame only.
        public static void SetAxis(string _name, float _value)
        {
            axes[_name] = _value;
        }

        public static void PressKey(KeyCode _key)
        {
            keysDown.Add(_key);
        }

        internal static void Reset(bool _axesToo)
        {
            keysDown.Clear();
            if (_axesToo)
                axes.Clear();
        }
    }

    public static class Time
    {
        // The last frame's length in seconds; set it to run frames at another rate.
        public static float deltaTime = 0.02f;
    }

    /// <summary>
    /// Values live in memory only and are cleared by Engine.Reset, unlike Unity, which keeps them
    /// on disk between sessions.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string _key, int _value)
        {
            ints[_key] = _value;
        }

        public static int GetInt(string _key, int _default)
        {
            int value;
            return ints.TryGetValue(_key, out value) ? value : _default;
        }
    }

    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.WriteLine(_message);
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool quitAsked;

        /// <summary>
        /// Only sets quitAsked, unlike Unity, which closes a built player.
        /// </summary>
        public static void Quit()
        {
            quitAsked = true;
        }
    }

    // The engine's part: runs the scene frame by frame.
    public static class Engine
    {
        static HashSet<Component> started = new HashSet<Component>();

        internal static List<Component> Components()
        {
            List<Component> all = new List<Component>();
            foreach (GameObject gameObject in GameObject.scene)
                all.AddRange(gameObject.components);
            return all;
        }

        // One frame: Start once on each component before its first Update, then Update on each.
        public static void Frame()
        {
            List<Component> all = Components();
            foreach (Component component in all)
            {
                if (started.Add(component))
                    Call(component, "Start");
            }
            foreach (Component component in all)
                Call(component, "Update");
            Input.Reset(false);
        }

        // Destroys every GameObject and forgets prefs, input, quit, platform and frame time, as a new play session.
        public static void Reset()
        {
            foreach (GameObject gameObject in GameObject.scene.ToArray())
                Object.Destroy(gameObject);
            started.Clear();
            PlayerPrefs.ints.Clear();
            Input.Reset(true);
            Application.quitAsked = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Time.deltaTime = 0.02f;
        }

        // Unity calls Start, Update and OnDestroy by name, whatever their access.
        internal static void Call(Component _component, string _method)
        {
            MethodInfo method = _component.GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(_component, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
