// Stand-in for the Unity engine, the host that loads AdsManager (not rebuilt): only what
// AdsManager calls, and the host's part of adding a component and sending it messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI
{
}

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();

        public static Object FindObjectOfType(Type type)
        {
            return live.Find(type.IsInstanceOfType);
        }

        // No other scene is ever loaded here, so there is nothing to keep the object through.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// The component leaves the live list and gets OnDisable at once, inside this call; Unity
        /// delays destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            foreach (var component in gameObject.components)
            {
                live.Remove(component);
                if (component.enabled)
                {
                    component.enabled = false;
                    component.Send("OnDisable");
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            live.Add(component);
            component.Send("Awake");
            if (live.Contains(component))
            {
                component.enabled = true;
                component.Send("OnEnable");
            }
            return component;
        }

        public void SendMessage(string methodName)
        {
            foreach (var component in components)
                component.Send(methodName);
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject;
        internal bool enabled;

        internal void Send(string methodName)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // A missing method is skipped silently here; Unity's SendMessage by default logs an
            // error when no receiver has the method.
            GetType().GetMethod(methodName, flags)?.Invoke(this, null);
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

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out var value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}
