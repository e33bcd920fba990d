// Stand-in for the Unity player's loop: it keeps the scene's objects, calls the scripts' Awake,
// OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable and OnDestroy, runs coroutines,
// Invoke and delayed Destroy, moves rigidbodies and agents, and switches scenes at the end of a
// frame. Not part of Unity's API: the host (Host.cs) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every scene object and script, and plays one Unity frame per Frame call: Start for
    /// scripts that became live, fixed steps with FixedUpdate and rigidbody motion, Update with
    /// agent motion, due Invoke calls, ready coroutines, LateUpdate, due delayed destroys, and then
    /// the scene switch. Scripts are called by reflection on their message names through
    /// FindMethod, which caches each lookup per type. Objects made inside Build wait in a deferred
    /// list until the outermost Build ends, and then RefreshTree gives them Awake and OnEnable. The
    /// same refresh sends OnDisable and drops coroutines when an object goes inactive. Cloner
    /// copies a hierarchy inside Build and then copies fields across to the copy.
    /// </summary>
    internal static class Loop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool makingAssets;

        static int building;
        static readonly List<GameObject> deferred = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static float fixedAccumulator;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public int frame;
        }

        internal static void Reset()
        {
            foreach (var go in objects.ToArray()) go.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            deferred.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            building = 0;
            fixedAccumulator = 0f;
        }

        // Objects made inside build get their Awake and OnEnable once all of them are wired, as a
        // scene's objects do when it loads.
        internal static void Build(Action build)
        {
            building++;
            try { build(); }
            finally
            {
                if (--building == 0)
                {
                    while (deferred.Count > 0)
                    {
                        var go = deferred[0];
                        deferred.RemoveAt(0);
                        RefreshTree(go);
                    }
                }
            }
        }

        internal static void Refresh(GameObject go)
        {
            if (go.isAsset) return;
            if (building > 0) deferred.Add(go);
            else RefreshTree(go);
        }

        static void RefreshTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var m in go.components.OfType<MonoBehaviour>().ToArray()) RefreshOne(m);
            foreach (var child in go.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        static void RefreshOne(MonoBehaviour m)
        {
            if (m.destroyed || m.gameObject.isAsset) return;
            if (m.gameObject.activeInHierarchy && !m.awoken)
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            bool active = m.gameObject.activeInHierarchy;
            bool on = active && m.enabled && !m.destroyed;
            if (on && !m.live)
            {
                m.live = true;
                Send(m, "OnEnable");
            }
            else if (!on && m.live)
            {
                m.live = false;
                Send(m, "OnDisable");
            }
            if (!active) coroutines.RemoveAll(c => c.owner == m);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue(type, out var byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
            if (byName.TryGetValue(name, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition);
            }
            return byName[name] = found;
        }

        static void Send(MonoBehaviour m, string name, object arg = null)
        {
            var method = FindMethod(m.GetType(), name);
            if (method != null) Call(m, method, arg);
        }

        // A script that throws is logged and the frame goes on, as in Unity.
        internal static void Call(MonoBehaviour m, MethodInfo method, object arg)
        {
            try
            {
                var result = method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(m, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        return;
                    }
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waiting = top.Current;
                co.frame = Time.frameCount;
                if (co.waiting is WaitForSeconds w) co.until = Time.timeAsDouble + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.frame >= Time.frameCount) return false;
            if (co.waiting is WaitForSeconds) return Time.timeAsDouble + 1e-6 >= co.until;
            if (co.waiting is Coroutine other) return other.done;
            if (co.waiting is AsyncOperation op) return op.isDone;
            // Any other yielded value, null included, resumes in a later frame's coroutine pass,
            // after Update and the Invoke calls. Unity resumes WaitForEndOfFrame at the end of the
            // same frame and WaitForFixedUpdate after the fixed step, which this stub does not
            // tell apart.
            return true;
        }

        internal static void Invoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new Invocation { target = target, method = method, due = Time.timeAsDouble + time, frame = Time.frameCount });
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + t));
        }

        internal static void Frame(float step)
        {
            Time.frameCount++;
            Time.deltaTime = step * Time.timeScale;
            Time.timeAsDouble += Time.deltaTime;

            foreach (var m in behaviours.ToArray())
            {
                if (m.live && !m.started && !m.destroyed)
                {
                    m.started = true;
                    Send(m, "Start");
                }
            }

            fixedAccumulator += Time.deltaTime;
            // Runs as many fixed steps as the accumulated time holds, with no cap, whereas Unity
            // limits a frame's catch-up with Time.maximumDeltaTime.
            while (Time.timeScale > 0f && fixedAccumulator >= Time.fixedDeltaTime * 0.999f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Each("FixedUpdate");
                foreach (var body in Live<Rigidbody>()) body.Step(Time.fixedDeltaTime);
            }

            Each("Update");
            foreach (var agent in Live<NavMeshAgent>()) agent.Step(Time.deltaTime);

            foreach (var call in invokes.ToArray())
            {
                if (call.frame >= Time.frameCount || Time.timeAsDouble + 1e-6 < call.due) continue;
                invokes.Remove(call);
                if (call.target == null) continue;
                var method = FindMethod(call.target.GetType(), call.method);
                if (method == null) Debug.LogError("Trying to Invoke method: " + call.target.GetType().Name + "." + call.method + " couldn't be called.");
                else Call(call.target, method, null);
            }

            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed) coroutines.Remove(co);
                else if (coroutines.Contains(co) && Ready(co)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);

            Each("LateUpdate");

            foreach (var pair in destroys.ToArray())
            {
                if (Time.timeAsDouble + 1e-6 < pair.Value) continue;
                destroys.Remove(pair);
                Destroy(pair.Key);
            }

            SceneManager.EndOfFrame();
        }

        static void Each(string message)
        {
            foreach (var m in behaviours.ToArray())
            {
                if (m.live && m.started && !m.destroyed) Send(m, message);
            }
        }

        static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (var go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components.OfType<T>().ToArray())
                    if (!(c is Behaviour b) || b.enabled) yield return c;
            }
        }

        /// <summary>
        /// Takes effect at once, sending OnDisable and OnDestroy and unlinking the object before it
        /// returns. Unity's Object.Destroy instead waits until after the current Update loop, so
        /// the object stays usable until then.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (var c in go.components.ToArray().Reverse()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Transform t)
            {
                Destroy(t.gameObject);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour m)
            {
                if (m.live)
                {
                    m.live = false;
                    Send(m, "OnDisable");
                }
                if (m.awoken) Send(m, "OnDestroy");
                behaviours.Remove(m);
                coroutines.RemoveAll(co => co.owner == m);
            }
            c.destroyed = true;
        }

        // Ends the current scene: every object not kept by DontDestroyOnLoad goes.
        internal static void UnloadScene()
        {
            foreach (var go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) Destroy(go);
            }
            destroys.RemoveAll(p => p.Key.destroyed);
            invokes.RemoveAll(i => i.target.destroyed);
        }
    }

    internal static class Cloner
    {
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Loop.Build(() =>
            {
                copy = CloneTree(original, map);
                copy.name = original.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                copy.transform.position = position ?? original.transform.position;
                copy.transform.rotation = rotation ?? original.transform.rotation;
            });
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name);
            go.tag = original.tag;
            go.layer = original.layer;
            if (!original.activeSelf) go.SetActive(false);
            if (original.transform is RectTransform) go.AddComponent(typeof(RectTransform));
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (var c in original.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(clone);
                if (clone is MonoBehaviour m) Loop.behaviours.Add(m);
                map[c] = clone;
            }
            foreach (var child in original.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
                cc.transform.localPosition = child.localPosition;
                cc.transform.localRotation = child.localRotation;
                cc.transform.localScale = child.localScale;
            }
            go.transform.localScale = original.transform.localScale;
            if (original.transform is RectTransform rt) CopyFields(rt, go.transform, map);
            Loop.Refresh(go);
            return go;
        }

        // Copies what Unity would serialize: every field of the engine's own components, and the
        // public or [SerializeField] fields of scripts, pointing references inside the copied
        // hierarchy at their copies.
        internal static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (var t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (t.Assembly != engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static bool Serializable(Type type)
        {
            if (type.IsArray) return Serializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(type.GetGenericArguments()[0]);
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (type.IsValueType && type.Namespace == "UnityEngine") || type.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (map == null) return value;
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array array)
            {
                var result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) result.Add(Remap(item, map));
                return result;
            }
            // A [Serializable] class value is shared by reference between the original and the
            // copy, as are such elements in a copied array or list. Unity gives the clone its own
            // deserialized instance.
            return value;
        }
    }
}
