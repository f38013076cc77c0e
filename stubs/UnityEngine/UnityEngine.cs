// Stand-in for the Unity engine (not rebuilt here): the plain objects, values and statics that the
// game's scripts call. Engine.cs runs them frame by frame in place of the Unity player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine to its first yield at once; Engine resumes it on later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.routines.Add((this, routine));
            }
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
        }

        public void StopAllCoroutines()
        {
            Engine.routines.RemoveAll(routine => routine.Item1 == this);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes: unlike Unity, no OnDisable is called and the object's
            // coroutines are not stopped, so Engine.Frame keeps resuming them.
            active = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                // Awake runs here even on an inactive object; Unity waits until the object is
                // first active.
                Engine.Call(behaviour, "Awake", null);
                Engine.starts.Add(behaviour);
            }
            return component;
        }

        /// <summary>
        /// Calls the method on every script of this object, as long as the object is active.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                {
                    Engine.Call(behaviour, methodName, value);
                }
            }
        }
    }

    /// <summary>
    /// Position and angles add up along the parents; their rotation and scale are not applied.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get => localPosition + (parent?.position ?? default);
            set => localPosition = value - (parent?.position ?? default);
        }

        public Vector3 eulerAngles
        {
            get => localEulerAngles + (parent?.eulerAngles ?? default);
            set => localEulerAngles = value - (parent?.eulerAngles ?? default);
        }

        public Transform GetChild(int index) => children[index];
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        internal static double time, realtime;
    }

    public enum KeyCode
    {
        Escape,
    }

    public static class Input
    {
        internal static KeyCode? heldKey;
        internal static bool tapped;

        public static bool GetKeyDown(KeyCode key) => heldKey == key;

        public static bool GetMouseButtonDown(int button) => tapped && button == 0;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        IPhonePlayer,
    }

    public static class Application
    {
        /// <summary>
        /// A field the host may set; in Unity it is read-only and reports the platform the game
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static void Quit() => Engine.Print("quit");

        public static void OpenURL(string url) => Engine.Print("open " + url);
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine's name here; Unity gives an identifier of the device instead.
        /// </summary>
        public static string deviceUniqueIdentifier = Environment.MachineName;
    }

    public static class Debug
    {
        /// <summary>
        /// A null message throws here; Unity logs it as Null.
        /// </summary>
        public static void Log(object message) => Engine.Print(message.ToString());
    }

    public class YieldInstruction
    {
        internal Func<bool> done;
    }

    public class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds)
        {
            double end = Time.time + seconds - 1e-4;
            done = () => Time.time >= end;
        }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        public WaitForSecondsRealtime(float seconds)
        {
            double end = Time.realtime + seconds - 1e-4;
            done = () => Time.realtime >= end;
        }
    }

    public class WaitUntil : YieldInstruction
    {
        public WaitUntil(Func<bool> predicate)
        {
            done = predicate;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class SerializeField : Attribute
    {
    }

    public class CreateAssetMenu : Attribute
    {
        public string fileName, menuName;
        public int order;
    }
}
