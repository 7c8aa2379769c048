// Stand-in for the Unity engine (UnityEngine): only the members that the scripts in src/ call,
// and the engine's frame loop. Unity itself is the host and is not rebuilt here.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        internal bool Started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class GameObject
    {
        private readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public string name;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Transform : IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();

        internal Transform(GameObject owner) => gameObject = owner;

        public GameObject gameObject { get; }

        public Vector3 localPosition;

        public void SetParent(Transform parent) => parent.children.Add(this);

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)System.Math.Round(f);
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    /// <summary>
    /// The engine's frame loop: each component's Start once before its first Update, then Update on
    /// the components of active objects, both found by name as the engine does; Time.time advances.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> Components = new List<MonoBehaviour>();

        /// <summary>Unloads the scene and sets the clock back to 0.</summary>
        public static void Reset()
        {
            Components.Clear();
            Time.time = 0;
        }

        public static void Frame(float deltaTime)
        {
            var active = Components.FindAll(c => c.gameObject.activeSelf);
            foreach (var component in active)
            {
                if (!component.Started)
                {
                    component.Started = true;
                    Call(component, "Start");
                }
            }
            foreach (var component in active)
            {
                Call(component, "Update");
            }
            Time.time += deltaTime;
        }

        private static void Call(MonoBehaviour component, string message)
        {
            var method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
