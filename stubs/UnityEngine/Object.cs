// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, the attributes and coroutine yields), written from what the game's
// scripts call. The frames that drive the scripts are in Loop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;

        public string name
        {
            get { return this is Component c && !ReferenceEquals(c.gameObject, null) ? c.gameObject.name : m_Name; }
            set
            {
                if (this is Component c && !ReferenceEquals(c.gameObject, null)) c.gameObject.name = value;
                else m_Name = value ?? "";
            }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // A destroyed object compares equal to null, as scripts expect.
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, position, rotation);
        }

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Cloner.Clone(go, position, rotation);
            if (original is Component c) return Cloner.Clone(c.gameObject, position, rotation).GetComponent(c.GetType());
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            Cloner.CopyFields(original, copy, null);
            copy.m_Name = original.m_Name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Loop.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its whole root here, where Unity logs a warning and keeps
            // nothing when the target is neither a root object nor a component on one.
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Loop.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) return go;
                var c = go.components.FirstOrDefault(x => type.IsInstanceOfType(x) && (!(x is Behaviour b) || b.enabled));
                if (c != null) return c;
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keptOnLoad;
        bool m_Active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Loop.makingAssets;
            var t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(t);
            if (!isAsset) Loop.objects.Add(this);
            foreach (var type in components)
                if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return m_Active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Loop.Refresh(this);
        }

        /// <summary>
        /// Any string compares here, where Unity reports an error for a tag the project does not
        /// define.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                var rt = new RectTransform();
                rt.TakeOver(transform);
                components[0] = rt;
                rt.gameObject = this;
                return rt;
            }
            foreach (var required in type.GetCustomAttributes<RequireComponent>())
                if (GetComponent(required.type) == null) AddComponent(required.type);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour m && !isAsset) Loop.behaviours.Add(m);
            Loop.Refresh(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }

        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

        /// <summary>
        /// Only the object's own name is matched, where Unity also reads a name containing '/' as a
        /// path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Loop.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Loop.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        // Every script on the object with a method of that name receives it, private ones too; with
        // no receiver an error is logged and nothing throws.
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (var m in components.OfType<MonoBehaviour>().ToArray())
                {
                    MethodInfo method = Loop.FindMethod(m.GetType(), methodName);
                    if (method == null) continue;
                    received = true;
                    Loop.Call(m, method, value);
                }
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public T GetComponentInChildren<T>()
        {
            if (!gameObject.activeInHierarchy) return default(T);
            var own = gameObject.GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// Parents are searched whether active or not, where Unity's call without includeInactive
        /// returns components only from active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour) Loop.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool live;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Loop.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Loop.FindMethod(GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = method.GetParameters().Length == 0 ? method.Invoke(this, null) : method.Invoke(this, new[] { value });
            return StartCoroutine((IEnumerator)routine);
        }

        public void Invoke(string methodName, float time) { Loop.Invoke(this, methodName, time); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal int frame;
        internal double until;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
