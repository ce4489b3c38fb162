// A plain stand-in for the Unity engine: not the engine, only the members that the game's scripts call,
// with a small frame loop (Engine) that a host drives in place of the engine's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        // Give typeof(RectTransform) for an object of the UI.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Add(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in components.Where(type => type != typeof(RectTransform)))
                Add((Component)Activator.CreateInstance(type));
            Engine.scene.Add(this);
        }

        /// <summary>
        /// Awake waits for the next Engine.Frame here; Unity runs Awake at once on a component
        /// added to an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() => Add(new T());

        T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only sets the flag here: no OnEnable or OnDisable runs, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.scene.Find(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Read and written as the world x and y here; in Unity it is the pivot's offset from its
        /// anchors.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(position.x, position.y);
            set => position = new Vector3(value.x, value.y, position.z);
        }
    }

    public class Rigidbody : Component { }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            coroutine.Step();
            if (!coroutine.done)
                Engine.running.Add(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            if (string.IsNullOrEmpty(methodName))
                throw new NullReferenceException("methodName is null or empty");
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                Debug.Log($"Could not start coroutine '{methodName}': {GetType().Name} has no such method");
                return null;
            }
            object argument = Convert.ChangeType(value, method.GetParameters()[0].ParameterType);
            return StartCoroutine((IEnumerator)method.Invoke(this, new[] { argument }));
        }

        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
    }

    public class Coroutine
    {
        readonly IEnumerator routine;
        Coroutine waitingFor;
        internal bool done;

        internal Coroutine(IEnumerator routine) => this.routine = routine;

        internal bool Waiting => waitingFor != null && !waitingFor.done;

        internal void Step()
        {
            if (routine.MoveNext())
                waitingFor = routine.Current as Coroutine;
            else
                done = true;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public enum KeyCode { E }

    public static class Input
    {
        internal static KeyCode? pressed;
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => pressed == key;

        /// <summary>
        /// Gives the held value at once, and 0 for an axis never held; Unity smooths the value by
        /// the axis's settings and throws for an axis it does not know.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        internal static float frameLength;

        public static float deltaTime => frameLength * timeScale;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The engine's part, which the host drives: it plays frames, presses keys, holds axes and empties the scene.
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        // One frame: Awake, then Start before the first Update, then Update, then the coroutines resume.
        public static void Frame(float seconds)
        {
            Time.frameLength = seconds;
            List<Coroutine> resuming = running.ToList();
            List<MonoBehaviour> behaviours = scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                behaviour.Send("Awake");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.enabled)
                    continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                behaviour.Send("Update");
            }
            // Coroutines keep resuming after their object is deactivated, which in Unity stops
            // them.
            foreach (Coroutine coroutine in resuming.Where(c => !c.Waiting))
                coroutine.Step();
            running.RemoveAll(c => c.done);
            Input.pressed = null;
        }

        public static void Press(KeyCode key) => Input.pressed = key;

        public static void Hold(string axisName, float value) => Input.axes[axisName] = value;

        public static void Reset()
        {
            scene.Clear();
            running.Clear();
            Input.pressed = null;
            Input.axes.Clear();
            Time.timeScale = 1f;
            Time.frameLength = 0f;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerDrag;
    }

    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}

namespace TMPro
{
    // Only so that `using TMPro;` resolves.
    public class TMP_Text { }
}
