// Stands in for the Unity engine: objects, components and the transform tree, only as far as
// the game's scripts and the example host use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The clone gets shallow copies of the original's components but no children, and no Awake
        /// runs. Unity clones child objects too and calls Awake inside Instantiate.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)");
            foreach (var component in original.components.Skip(1))
            {
                clone.Adopt(component.Copy());
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(GameObject obj)
        {
            // Removal is immediate and leaves child objects in the list. Unity destroys at the end
            // of the frame and takes the children with it.
            Engine.Objects.Remove(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes, and no OnEnable or OnDisable runs. Unity calls these when an
            // object becomes active or inactive.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Adopt(component);
            return component;
        }

        internal void Adopt(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Calls the method on every script of the object, as an animation event or a button does.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var behaviour in GetComponents<MonoBehaviour>())
            {
                received |= behaviour.Call(methodName, value);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.components.FirstOrDefault(type.IsInstanceOfType);

        // The object itself first, then its active children, depth first.
        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            foreach (var child in transform.children.Where(c => c.gameObject.activeSelf))
            {
                if (found != null)
                {
                    break;
                }
                found = child.GetComponentInChildren<T>();
            }
            return found;
        }

        internal Component Copy() => (Component)MemberwiseClone();
    }

    // World position is the parent's plus the local one; rotation and scale do not carry down.
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Translate(float x, float y, float z)
        {
            localPosition += new Vector3(x, y, z);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                // Switching off calls no OnDisable here, unlike Unity.
                bool switchedOn = value && !isEnabled;
                isEnabled = value;
                if (switchedOn && gameObject.activeInHierarchy)
                {
                    Call("OnEnable");
                }
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Calls a method by name, public or not, as Unity does; an IEnumerator result runs as a
        // coroutine. A script's exception is logged and the frame goes on.
        internal bool Call(string methodName, object value = null)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
            {
                method = methods[key] = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                var result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine)
                {
                    ((MonoBehaviour)this).StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Debug.Log(GetType().Name + "." + methodName + ": " + (e.InnerException ?? e).Message);
            }
            return true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }
}
