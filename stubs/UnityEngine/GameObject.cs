// Stand-in for the engine's GameObject, Component, Behaviour, MonoBehaviour, Transform and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_keepOnLoad;
        Transform m_transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components) : this(name, Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)), true)
        {
            Engine.AddRoot(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t))
                    AddComponent(t);
        }

        internal GameObject(string name, Type transformType, bool unregistered)
        {
            this.name = name;
            m_transform = (Transform)Activator.CreateInstance(transformType ?? typeof(Transform), true);
            Attach(m_transform);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (!was && activeInHierarchy)
                Engine.Activate(this);
            else if (was && !activeInHierarchy)
                Engine.Deactivate(this);
        }

        internal Component Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb)
                Engine.s_behaviours.Add(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy)
                Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_components)
                if (c is T t)
                    found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.m_components)
                if (c is T t)
                    found.Add(t);
            foreach (Transform child in go.m_transform.m_children.ToArray())
                Collect(child.gameObject, found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        /// <summary>
        /// A script without the method is skipped silently here, unlike Unity's default, which logs
        /// an error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour mb)
                    Engine.Send(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null) { m_gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                if (this is MonoBehaviour mb && m_gameObject.activeInHierarchy && mb.m_awoken)
                {
                    if (value)
                        Engine.Enable(mb);
                    else
                        Engine.Disable(mb);
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken, m_started, m_enabledCalled;
        [NonSerialized] internal List<Coroutine> m_coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_routine = routine, m_owner = this };
            m_coroutines.Add(c);
            Engine.s_coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.m_done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_coroutines)
                c.m_done = true;
            m_coroutines.Clear();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator m_routine;
        internal MonoBehaviour m_owner;
        internal bool m_done, m_atEndOfFrame;
        internal int m_frame;
        internal float m_time;
        internal Coroutine m_waitFor;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal List<Transform> m_children = new List<Transform>();

        public Vector3 position
        {
            // Adds the parent's position only, ignoring its rotation and scale, unlike Unity,
            // which applies both.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Quaternion rotation
        {
            // Gives the local angles, ignoring the parent's rotation, unlike Unity, where rotation
            // is in world space.
            get { return Quaternion.Euler(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Transform parent { get { return m_parent; } set { SetParent(value); } }
        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return m_children.Count; } }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            Vector3 scale = lossyScale;
            if (m_parent != null)
                m_parent.m_children.Remove(this);
            else
                Engine.RemoveRoot(gameObject);
            m_parent = p;
            if (p != null)
                p.m_children.Add(this);
            else
                Engine.AddRoot(gameObject);
            // Only position and scale are kept here; Unity also keeps the world rotation.
            if (worldPositionStays)
            {
                position = world;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (!was && gameObject.activeInHierarchy)
                Engine.Activate(gameObject);
            else if (was && !gameObject.activeInHierarchy)
                Engine.Deactivate(gameObject);
        }

        static float Div(float a, float b)
        {
            return b == 0 ? a : a / b;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 forward = worldPosition - position;
            if (forward != Vector3.zero)
                rotation = Quaternion.LookRotation(forward);
        }
    }
}
