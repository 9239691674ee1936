// Stand-in for the Unity engine: only the members this project calls. Engine is the host's side,
// the player loop that Unity would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var clone = Copy(original, map);
            clone.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                foreach (var field in Engine.Fields(pair.Key.GetType()))
                {
                    var value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value != null && map.TryGetValue(value, out var mapped) ? mapped : value);
                }
            }
            // Awake is sent here only to objects that are active when cloned, and SetActive never
            // sends it later. Unity calls Awake on an inactive object the first time it becomes
            // active.
            foreach (var obj in clone.Walk().Where(p => p.activeInHierarchy))
            {
                obj.Send("Awake");
                obj.Send("OnEnable");
            }
            return clone;
        }

        private static GameObject Copy(GameObject source, Dictionary<object, object> map)
        {
            var obj = new GameObject(source.name) { m_Active = source.activeSelf };
            obj.transform.localPosition = source.transform.localPosition;
            obj.transform.localScale = source.transform.localScale;
            map[source] = obj;
            map[source.transform] = obj.transform;
            foreach (var component in source.m_Components.Skip(1))
            {
                map[component] = obj.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (var child in source.transform.m_Children)
            {
                Copy(child.gameObject, map).transform.parent = obj.transform;
            }
            return obj;
        }

        /// <summary>
        /// This stub only detaches the object and deactivates it, so OnDisable runs but OnDestroy
        /// never does, and the object stays usable. Unity destroys it at the end of the frame and
        /// calls OnDestroy.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.transform.parent = null;
            obj.SetActive(false);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
        }

        public Transform transform => (Transform)m_Components[0];
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool before = activeInHierarchy;
            m_Active = value;
            if (before != activeInHierarchy)
            {
                foreach (var obj in Walk().Where(p => p.activeSelf))
                {
                    obj.Send(value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var component = Attach(Activator.CreateInstance<T>());
            component.Send("Awake");
            if (activeInHierarchy)
            {
                component.Send("OnEnable");
            }
            return component;
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => Walk().Where(p => p.activeInHierarchy).SelectMany(p => p.m_Components.OfType<T>()).ToArray();

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            m_Components.Add(component);
            return component;
        }

        internal IEnumerable<GameObject> Walk() => new[] { this }.Concat(transform.m_Children.SelectMany(p => p.gameObject.Walk()));

        internal void Send(string message) => m_Components.ForEach(p => p.Send(message));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal void Send(string message)
        {
            for (var type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(this, null);
                    return;
                }
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Transform m_Parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // Only the parents' local positions are summed here, ignoring scale and rotation.
            // Unity's world position applies the whole parent transform.
            get => (m_Parent == null ? Vector3.zero : m_Parent.position) + localPosition;
            set => localPosition = value - (m_Parent == null ? Vector3.zero : m_Parent.position);
        }

        public Transform parent
        {
            get => m_Parent;
            set
            {
                m_Parent?.m_Children.Remove(this);
                m_Parent = value;
                value?.m_Children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Here the routine keeps being resumed by Engine.Tick even after its object is disabled or
        /// destroyed. Unity stops a behaviour's coroutines when its object is deactivated, and
        /// refuses to start one on an inactive object.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// This stub only loads a .txt file from a Resources folder beside the running assembly,
        /// and gives null for any T other than TextAsset. Unity loads any asset type from its built
        /// resources.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Engine
    {
        internal static event Action<float> Frame;
        private static readonly List<(IEnumerator routine, double at)> s_Waiting = new List<(IEnumerator, double)>();
        private static double s_Time;

        public static void Tick(float seconds)
        {
            s_Time += seconds;
            var due = s_Waiting.Where(p => p.at <= s_Time).ToList();
            s_Waiting.RemoveAll(p => p.at <= s_Time);
            due.ForEach(p => Resume(p.routine));
            Frame?.Invoke(seconds);
        }

        public static void Set(object target, string field, object value) => Fields(target.GetType()).First(p => p.Name == field).SetValue(target, value);

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        yield return field;
                    }
                }
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                s_Waiting.Add((routine, s_Time + ((routine.Current as WaitForSeconds)?.m_Seconds ?? 0)));
            }
        }
    }
}
