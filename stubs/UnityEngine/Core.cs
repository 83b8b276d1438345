/*
 * Plain stand-in for the engine's object model: Object, GameObject, Component, Behaviour,
 * MonoBehaviour and their life cycle, Instantiate and Destroy, and the attributes the scripts use.
 * The frame loop that drives it is in EngineHost.cs. No renderer, no physics simulation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Alive { get { return !destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || !a.Alive;
            bool bNull = (object)b == null || !b.Alive;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        /// <summary>
        /// A destroyed object equals null under == but not under Equals here, which compares
        /// references only; in Unity, Equals treats a destroyed object as null too, so
        /// destroyed.Equals(null) is true there.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Gives the short type name, as in "Player (GameObject)"; Unity puts the full type name in
        /// the brackets, as in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj, float t = 0f)
        {
            if ((object)obj != null) EngineHost.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The target's root is kept here even when the target is a child; Unity keeps only
            // root objects and leaves a child in place with a warning.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in EngineHost.Objects.ToArray())
            {
                if (!go.Alive || !go.activeInHierarchy) continue;
                if (go is T t) found.Add(t);
                foreach (Component c in go.components) if (c is T tc && c.Alive) found.Add(tc);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, position, rotation);
        }

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            // Only GameObjects and Components can be copied here: any other Object gives a null
            // source and throws a NullReferenceException, while Unity also clones other assets
            // such as ScriptableObjects.
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            copy.Activate(false, true);
            return map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.activeSelfFlag = source.activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            Transform from = source.transform, to = copy.transform;
            map[from] = to;
            to.localPositionValue = from.localPositionValue;
            to.localRotationValue = from.localRotationValue;
            to.localScaleValue = from.localScaleValue;
            if (from is RectTransform rf && to is RectTransform rt)
            {
                rt.anchoredPosition = rf.anchoredPosition;
                rt.rect = rf.rect;
                rt.anchorMax = rf.anchorMax;
            }
            if (parent != null) { to.parentTransform = parent; parent.children.Add(to); }
            foreach (Component c in source.components)
            {
                if (c is Transform || !c.Alive) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                if (c is Behaviour b) ((Behaviour)cc).enabledFlag = b.enabledFlag;
                map[c] = cc;
            }
            foreach (Transform child in from.children.ToArray()) CopyHierarchy(child.gameObject, to, map);
            return copy;
        }

        static readonly Type[] baseTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = from.GetType(); Array.IndexOf(baseTypes, t) < 0; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Values are remapped, not serialized: a plain class instance or a Dictionary
                    // in a copied field ends up shared by original and clone, while Unity gives
                    // the clone its own copy of a serializable class and leaves unserializable
                    // types at their initial value.
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly;
                    if (t.Assembly == engine || serialized) f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        /// <summary>
        /// Any string is accepted; Unity throws when a tag is set that the project does not define.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            EngineHost.Objects.Add(this);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
            }
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get { return Alive && activeSelfFlag && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfFlag) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (was != activeInHierarchy) Activate(was, activeInHierarchy);
        }

        // Runs Awake/OnEnable or OnDisable through this object and its children after their
        // activeInHierarchy changed from `was` to `now`.
        internal void Activate(bool was, bool now)
        {
            if (was == now) return;
            if (now)
            {
                if (!activeInHierarchy) return;
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.Alive) mb.Wake();
                }
            }
            else
            {
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.Alive) mb.Sleep();
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelfFlag) child.gameObject.Activate(was, now);
            }
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type needed in new[] { req.first, req.second })
                {
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && c.Alive) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && c.Alive) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components) if (c is T t && c.Alive) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>
        /// A message that no component takes is ignored here; Unity's default SendMessage logs an
        /// error that it has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.Alive) mb.Call(methodName, value);
            }
        }

        internal override bool Alive { get { return !destroyed; } }
    }

    public class Component : Object
    {
        internal GameObject owner;

        internal override bool Alive { get { return !destroyed && (object)owner != null && !owner.destroyed; } }

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner?.transform; } }

        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public override string name
        {
            get { return (object)owner != null ? owner.name : base.name; }
            set { if ((object)owner != null) owner.name = value; else base.name = value; }
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string tag) { return owner.CompareTag(tag); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (value == enabledFlag) return;
                MonoBehaviour mb = this as MonoBehaviour;
                // Disabling stops this behaviour's coroutines here, through Sleep; in Unity,
                // turning enabled off leaves coroutines running, and only deactivating the
                // GameObject or destroying the behaviour stops them.
                if (mb != null && !value) mb.Sleep();
                enabledFlag = value;
                if (mb != null && value && owner.activeInHierarchy) mb.Wake();
            }
        }

        public bool isActiveAndEnabled { get { return Alive && enabledFlag && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledCalled, started;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name + parameters), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
                }
            }
            return methods[(type, name + parameters)] = found;
        }

        // Calls a message method by name, as the engine does: with the value if it takes one.
        internal void Call(string name, object value = null)
        {
            MethodInfo m = value != null ? Find(GetType(), name, 1) : null;
            try
            {
                if (m != null) m.Invoke(this, new[] { value });
                else Find(GetType(), name, 0)?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                EngineHost.Report(e.InnerException);
            }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                EngineHost.Behaviours.Add(this);
                Call("Awake");
            }
            if (enabledFlag && !enabledCalled && Alive && owner.activeInHierarchy)
            {
                enabledCalled = true;
                Call("OnEnable");
            }
        }

        internal void Sleep()
        {
            EngineHost.StopCoroutines(this);
            if (enabledCalled)
            {
                enabledCalled = false;
                Call("OnDisable");
            }
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.Invokes.Add(new EngineHost.Pending { owner = this, method = methodName, due = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.Invokes.RemoveAll(p => p.owner == this && p.method == methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Starts even on an inactive GameObject here; Unity logs an error and starts nothing
            // in that case.
            Coroutine c = new Coroutine { owner = this, routine = routine };
            EngineHost.Coroutines.Add(c);
            EngineHost.Step(c);
            return c;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type first, second;
        public RequireComponent(Type requiredComponent) { first = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { first = requiredComponent; second = requiredComponent2; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Both bounds are dropped; Unity keeps them in the attribute's min and max fields for the
        /// Inspector slider.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
