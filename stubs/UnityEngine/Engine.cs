// Stand-in for the Unity engine's player loop: object lifecycle (Awake, OnEnable, Start, Update, OnDisable,
// OnDestroy), messages by name, prefab instantiation, trigger boxes and scene loading, frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        internal static string pendingLevel;
        static int building;

        static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
        const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static GameObject OwnerOf(Object obj)
        {
            if (obj is GameObject)
            {
                return (GameObject)obj;
            }
            return obj is Component ? ((Component)obj).gameObject : null;
        }

        internal static bool InScene(GameObject go)
        {
            return !go.destroyed && !go.transform.root.owner.isPrefabRoot;
        }

        internal static bool IsLive(GameObject go)
        {
            return InScene(go) && go.activeInHierarchy;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (c is MonoBehaviour)
            {
                behaviours.Add((MonoBehaviour)c);
                if (building == 0 && IsLive(go))
                {
                    Wake((MonoBehaviour)c);
                }
            }
            return c;
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledValue && !mb.onEnableSent && !mb.destroyed)
            {
                mb.onEnableSent = true;
                Call(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.onEnableSent)
            {
                mb.onEnableSent = false;
                Call(mb, "OnDisable");
            }
        }

        static List<MonoBehaviour> BehavioursIn(GameObject go, bool liveOnly)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            Collect(go, found, liveOnly);
            return found;
        }

        static void Collect(GameObject go, List<MonoBehaviour> found, bool liveOnly)
        {
            if (go.destroyed || (liveOnly && !go.activeInHierarchy))
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    found.Add((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Collect(child.owner, found, liveOnly);
            }
        }

        static void Activate(GameObject go)
        {
            if (building == 0 && IsLive(go))
            {
                foreach (MonoBehaviour mb in BehavioursIn(go, true))
                {
                    Wake(mb);
                }
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in BehavioursIn(go, false))
            {
                Sleep(mb);
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfValue == value)
            {
                return;
            }
            bool wasLive = IsLive(go);
            go.activeSelfValue = value;
            if (wasLive && !value)
            {
                Deactivate(go);
            }
            else if (!wasLive && value)
            {
                Activate(go);
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.enabledValue == value)
            {
                return;
            }
            b.enabledValue = value;
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null && building == 0 && IsLive(b.gameObject))
            {
                if (value)
                {
                    Wake(mb);
                }
                else
                {
                    Sleep(mb);
                }
            }
        }

        internal static void SetParent(Transform t, Transform newParent)
        {
            bool wasLive = IsLive(t.owner);
            Vector3 worldPos = t.position;
            if (t.parentTransform != null)
            {
                t.parentTransform.children.Remove(t);
            }
            t.parentTransform = ReferenceEquals(newParent, null) || newParent.destroyed ? null : newParent;
            if (t.parentTransform != null)
            {
                t.parentTransform.children.Add(t);
            }
            t.position = worldPos;
            bool isLive = IsLive(t.owner);
            if (wasLive && !isLive)
            {
                Deactivate(t.owner);
            }
            else if (!wasLive && isLive)
            {
                Activate(t.owner);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                // A Transform is removed here like any other component; Unity refuses to destroy a
                // Transform and logs an error instead.
                Component c = (Component)obj;
                if (c is MonoBehaviour)
                {
                    Sleep((MonoBehaviour)c);
                    if (((MonoBehaviour)c).awoken)
                    {
                        Call((MonoBehaviour)c, "OnDestroy");
                    }
                    behaviours.Remove((MonoBehaviour)c);
                }
                c.destroyed = true;
                c.owner.components.Remove(c);
                return;
            }
            if (IsLive(go))
            {
                Deactivate(go);
            }
            foreach (MonoBehaviour mb in BehavioursIn(go, false))
            {
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy");
                }
            }
            if (go.transform.parentTransform != null)
            {
                go.transform.parentTransform.children.Remove(go.transform);
                go.transform.parentTransform = null;
            }
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour)
                {
                    behaviours.Remove((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                MarkDestroyed(child.owner);
            }
        }

        // Clones the hierarchy and its components' serialized fields; references into the original point at the clone.
        internal static Object Instantiate(Object original)
        {
            GameObject source = OwnerOf(original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            building++;
            GameObject copy;
            try
            {
                copy = CloneHierarchy(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
            }
            finally
            {
                building--;
            }
            copy.name = source.name + "(Clone)";
            Activate(copy);
            return map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component cc = AddComponent(copy, c.GetType());
                    if (c is Behaviour)
                    {
                        ((Behaviour)cc).enabledValue = ((Behaviour)c).enabledValue;
                    }
                    map[c] = cc;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CloneHierarchy(child.owner, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(InstanceMembers))
                {
                    // Every public or [SerializeField] field is copied, even one marked
                    // [NonSerialized] or of a type Unity cannot serialize, such as a Dictionary;
                    // Unity's clone keeps its initial values for those.
                    if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                    {
                        continue;
                    }
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Array array = value as Array;
            if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            // Lists, arrays of non-Object elements and plain class instances end up shared by
            // reference between original and clone, where Unity's serialization gives the clone
            // its own copies.
            return value;
        }

        internal static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!IsLive(go))
                {
                    continue;
                }
                if (go is T)
                {
                    found.Add(go as T);
                }
                foreach (Component c in go.components)
                {
                    if (c is T && !c.destroyed)
                    {
                        found.Add(c as T);
                    }
                }
            }
            return found.ToArray();
        }

        internal static GameObject Find(string name)
        {
            foreach (GameObject go in objects)
            {
                if (go.name == name && IsLive(go))
                {
                    return go;
                }
            }
            return null;
        }

        static MethodInfo FindMethod(Type type, string name, bool hasArg)
        {
            MethodInfo found;
            if (methodCache.TryGetValue((type, name, hasArg), out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(InstanceMembers).Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? candidates.FirstOrDefault();
            }
            methodCache[(type, name, hasArg)] = found;
            return found;
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false);
            if (m != null && m.GetParameters().Length == 0)
            {
                Invoke(mb, m, null);
            }
        }

        static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(mb.GetType().Name + "." + m.Name + ": " + e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogError(mb.GetType().Name + "." + m.Name + ": " + e.Message);
            }
        }

        static bool Deliver(GameObject go, string methodName, object value, bool hasArg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                {
                    continue;
                }
                MethodInfo m = FindMethod(mb.GetType(), methodName, hasArg);
                if (m == null)
                {
                    continue;
                }
                ParameterInfo[] ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    args = new object[] { hasArg ? value : ps[0].HasDefaultValue ? ps[0].DefaultValue : null };
                }
                Invoke(mb, m, args);
                received = true;
            }
            return received;
        }

        internal static void SendMessage(GameObject go, string methodName, object value, bool hasArg, SendMessageOptions options)
        {
            if (!Deliver(go, methodName, value, hasArg) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + go.name);
            }
        }

        internal static void BroadcastMessage(GameObject go, string methodName, object value, bool hasArg, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject target in Tree(go))
            {
                received |= Deliver(target, methodName, value, hasArg);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver on " + go.name);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.owner.activeSelfValue && !child.owner.destroyed)
                {
                    foreach (GameObject descendant in Tree(child.owner))
                    {
                        yield return descendant;
                    }
                }
            }
        }

        /// <summary>
        /// Only Start and Update are called on behaviours here; Unity also runs FixedUpdate and
        /// LateUpdate, and sends trigger messages in its physics step before Update rather than
        /// after it.
        /// </summary>
        internal static void Frame()
        {
            // Both clocks advance by the fixed Host.FrameTime each frame, so neither follows the
            // wall clock as Unity's deltaTime and realtimeSinceStartup do.
            Time.deltaTime = Host.FrameTime;
            Time.realtimeSinceStartup += Host.FrameTime;
            Input.BeginFrame();

            KeyValuePair<float, Action>[] due = later.Where(l => l.Key <= Time.realtimeSinceStartup).ToArray();
            later.RemoveAll(l => l.Key <= Time.realtimeSinceStartup);
            foreach (KeyValuePair<float, Action> l in due)
            {
                l.Value();
            }

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.awoken || !mb.enabledValue || !IsLive(mb.gameObject))
                {
                    continue;
                }
                if (!mb.started)
                {
                    mb.started = true;
                    // A Start that returns IEnumerator is invoked but never stepped, so its body
                    // does not run; Unity runs such a Start as a coroutine.
                    Call(mb, "Start");
                    if (mb.destroyed || !mb.enabledValue || !IsLive(mb.gameObject))
                    {
                        continue;
                    }
                }
                Call(mb, "Update");
            }

            UpdateTriggers();

            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }

            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parentTransform == null && !go.keptOnLoad && InScene(go))
                    {
                        DestroyNow(go);
                    }
                }
                contacts.Clear();
                Application.loadedLevelName = level;
                if (Host.SceneLoader != null)
                {
                    Host.SceneLoader(level);
                }
            }

            Input.EndFrame();
            PlayerPrefs.SaveIfChanged();
        }

        static void UpdateTriggers()
        {
            Collider[] colliders = FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in colliders)
            {
                if (!trigger.isTrigger)
                {
                    continue;
                }
                foreach (Collider other in colliders)
                {
                    // Contact is judged by the other collider's position point alone; Unity
                    // overlaps the colliders' shapes and needs a Rigidbody on one of the pair.
                    if (other.gameObject != trigger.gameObject && trigger.Contains(other.transform.position))
                    {
                        now.Add((trigger, other));
                    }
                }
            }
            foreach ((Collider, Collider) pair in now)
            {
                if (!contacts.Contains(pair) && pair.Item1 && pair.Item2)
                {
                    // Only the trigger's object is told here; Unity sends OnTriggerEnter to both
                    // objects, and also sends OnTriggerStay while they overlap, which is never
                    // sent here.
                    pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2, SendMessageOptions.DontRequireReceiver);
                }
            }
            foreach ((Collider, Collider) pair in contacts)
            {
                if (!now.Contains(pair) && pair.Item1 && pair.Item2 && IsLive(pair.Item1.gameObject) && IsLive(pair.Item2.gameObject))
                {
                    pair.Item1.gameObject.SendMessage("OnTriggerExit", pair.Item2, SendMessageOptions.DontRequireReceiver);
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        internal static void SendToAll(string methodName, object value)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken && IsLive(mb.gameObject))
                {
                    MethodInfo m = FindMethod(mb.GetType(), methodName, true);
                    if (m != null)
                    {
                        Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
                    }
                }
            }
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parentTransform == null && !go.destroyed)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            later.Clear();
            contacts.Clear();
            pendingLevel = null;
        }
    }
}
