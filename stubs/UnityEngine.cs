// Stand-in for the Unity engine, which no registry serves: only the members this project calls,
// plus Engine, the host loop that Unity itself runs (lifecycle calls, frames, the scene).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> m_Objects = new List<GameObject>();
        private static List<Action> m_NextFrame = new List<Action>();

        public static void Clear()
        {
            m_Objects.Clear();
            m_NextFrame.Clear();
        }

        public static void NextFrame(Action action)
        {
            m_NextFrame.Add(action);
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Action[] actions = m_NextFrame.ToArray();
            m_NextFrame.Clear();
            Array.ForEach(actions, action => action());
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.gameObject.activeInHierarchy))
            {
                if (!behaviour.m_Started)
                {
                    behaviour.m_Started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
        }

        // Awake once and OnEnable when a behaviour's object is first shown, then OnEnable or
        // OnDisable each time it is shown or hidden.
        internal static void Refresh()
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.m_Enabled != b.gameObject.activeInHierarchy))
            {
                behaviour.m_Enabled = !behaviour.m_Enabled;
                if (behaviour.m_Enabled && !behaviour.m_Awoken)
                {
                    behaviour.m_Awoken = true;
                    behaviour.Call("Awake");
                }
                behaviour.Call(behaviour.m_Enabled ? "OnEnable" : "OnDisable");
            }
        }

        private static MonoBehaviour[] Behaviours()
        {
            return m_Objects.SelectMany(o => o.m_Components.OfType<MonoBehaviour>()).ToArray();
        }
    }

    public class GameObject
    {
        public string name;
        public Transform transform;
        public List<Component> m_Components = new List<Component>();
        private bool m_Active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every new object gets a RectTransform here; in Unity a plain new GameObject gets a
            // Transform, and only UI objects carry a RectTransform.
            transform = new RectTransform { gameObject = this };
            m_Components.Add(transform);
            Engine.m_Objects.Add(this);
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        public bool activeInHierarchy
        {
            get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            m_Active = value;
            Engine.Refresh();
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            m_Components.Add(component);
            Engine.Refresh();
            return component;
        }

        public T GetComponent<T>()
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        // Finds hidden objects too.
        public static GameObject Find(string name)
        {
            return Engine.m_Objects.Find(o => o.name == name);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// A missing receiver is skipped silently here; Unity's default SendMessage reports an
        /// error when no component has the method.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in gameObject.m_Components.ToArray())
            {
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, new object[] { value });
            }
        }

        /// <summary>
        /// The object is hidden and removed from the scene at once here; Unity destroys it only
        /// after the current Update loop.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.SetActive(false);
            Engine.m_Objects.Remove(obj);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_Awoken;
        internal bool m_Enabled;
        internal bool m_Started;

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Quaternion rotation;
    }

    public class RectTransform : Transform
    {
    }

    public class Animation : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Font
    {
        public string name;

        public Font(string name)
        {
            this.name = name;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero;

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Application
    {
        // The working directory, or a folder that a test sets.
        public static string persistentDataPath = Environment.CurrentDirectory;
    }

    public static class JsonUtility
    {
        private static JsonSerializerOptions m_Options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), m_Options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, m_Options);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        public void Invoke()
        {
            m_Calls.ToList().ForEach(call => call());
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Font font;
    }

    public class Image : Component
    {
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        // A player's tap, which reaches the button only when it is shown and interactable.
        public bool Tap()
        {
            if (!gameObject.activeInHierarchy || !interactable) return false;
            onClick.Invoke();
            return true;
        }
    }
}
