// Part of a stand-in for the Unity engine: objects, components and the scene they live in.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool Destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj is not null && !obj.Destroyed;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Objects.Where(o => o.Active).SelectMany(o => o.Components).OfType<T>().ToArray();
        }

        /// <summary>
        /// Removes a GameObject at once and ignores components. Unity destroys after the current
        /// update and can also remove a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            (obj as GameObject)?.Remove();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> Components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        internal bool Active
        {
            get { return activeSelf && !Destroyed && (transform.parent == null || transform.parent.gameObject.Active); }
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake runs here; the stub calls it on the next Engine.Frame, whereas Unity runs
            // Awake inside AddComponent on an active object.
            T component = new T { gameObject = this, name = name };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnDisable or OnEnable on the object's
            // behaviours.
            activeSelf = value;
        }

        /// <summary>
        /// Calls methodName on every MonoBehaviour of this object, private and inherited ones too.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Nothing happens when no behaviour has the method, unlike Unity, which logs an error
            // by default.
            foreach (var behaviour in Components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Call(methodName, value);
            }
        }

        internal void Remove()
        {
            foreach (var child in transform.Children.ToArray())
            {
                child.gameObject.Remove();
            }

            transform.parent = null;
            Destroyed = true;
            Components.ForEach(c => c.Destroyed = true);
            Engine.Objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            // Inactive children are searched too, whereas Unity's GetComponentInChildren skips
            // them unless asked to include inactive ones.
            return GetComponent<T>() ?? transform.Children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public T GetComponentInParent<T>() where T : class
        {
            return GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine
        {
            public IEnumerator Body;
            public float Wait;
            public int Frame;
        }

        List<Routine> Routines = new List<Routine>();
        internal bool Awoken;
        internal bool Started;

        internal bool Live => gameObject.Active;

        public void StartCoroutine(IEnumerator body)
        {
            Routine routine = new Routine { Body = body };
            if (Step(routine))
            {
                Routines.Add(routine);
            }
        }

        public void StopAllCoroutines()
        {
            Routines.Clear();
        }

        /// <summary>
        /// Runs a coroutine to its next yield; WaitForSeconds holds it that long, anything else one frame.
        /// </summary>
        bool Step(Routine routine)
        {
            if (!routine.Body.MoveNext())
            {
                return false;
            }

            routine.Wait = routine.Body.Current is WaitForSeconds wait ? wait.Seconds : 0;
            routine.Frame = Engine.FrameCount;
            return true;
        }

        internal void RunCoroutines()
        {
            foreach (var routine in Routines.ToArray())
            {
                if (Live && Routines.Contains(routine) && routine.Frame < Engine.FrameCount
                    && (routine.Wait -= Time.deltaTime) <= 0 && !Step(routine))
                {
                    Routines.Remove(routine);
                }
            }
        }

        internal void Call(string methodName, object value = null)
        {
            const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, Flags);
                if (method != null)
                {
                    object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return;
                }
            }
        }
    }

    public class Transform : Component
    {
        Vector3 LocalPosition;
        Transform Parent;
        internal List<Transform> Children = new List<Transform>();

        /// <summary>
        /// World position; a child stores its offset from its parent, so it moves along with it.
        /// </summary>
        public Vector3 position
        {
            get { return Parent == null ? LocalPosition : Parent.position + LocalPosition; }
            set { LocalPosition = Parent == null ? value : value - Parent.position; }
        }

        public Transform parent
        {
            get { return Parent; }
            set
            {
                Vector3 world = position;
                Parent?.Children.Remove(this);
                Parent = value;
                Parent?.Children.Add(this);
                position = world;
            }
        }
    }
}
