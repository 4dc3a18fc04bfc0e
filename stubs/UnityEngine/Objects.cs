// Stand-in for the Unity engine: objects, components, the transform hierarchy and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored and AddComponent never adds it, whereas the engine adds the
        /// required component by itself when a class bearing this attribute is added.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Object
    {
        string nameValue;
        public virtual string name { get => nameValue; set => nameValue = value; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static void Destroy(Object obj)
        {
            // Only a live GameObject is torn down, and it happens at once, within this call. A
            // component passed here is left as it is. The engine instead removes a component
            // passed to Destroy and delays all destruction to the end of the current frame.
            if (obj is GameObject go && go) go.DestroyNow();
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        /// <summary>A deep copy of a GameObject and its children and components; references inside the copy point to the copy.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>();
            // The copy keeps the source's name exactly, where the engine appends "(Clone)" to the
            // name of an instantiated object.
            GameObject copy = source.CloneTree(null, map);
            foreach (var pair in map)
                if (pair.Value is MonoBehaviour mb) RemapFields(mb, map);
            if (copy.activeInHierarchy) copy.Activated();
            return original is Component ? (Object)map[original] : copy;
        }

        static void RemapFields(object target, Dictionary<object, object> map)
        {
            for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(target);
                    if (v != null && map.TryGetValue(v, out object mapped)) f.SetValue(target, mapped);
                }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keptOnLoad;
        /// <summary>
        /// This is a plain field, so any string is accepted, while the engine throws when tag is
        /// set to a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            var tr = rect ? new RectTransform() : new Transform();
            tr.gameObject = this;
            this.components.Add(tr);
            Engine.roots.Add(this);
            foreach (var t in components)
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was && !activeInHierarchy) Deactivated();
            else if (!was && activeInHierarchy) Activated();
        }

        /// <summary>Awake and OnEnable for this object and its active children, as when it becomes active in the hierarchy.</summary>
        internal void Activated()
        {
            if (Engine.loading) return;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            foreach (var child in transform.children.ToList())
                if (child.gameObject.activeSelfValue) child.gameObject.Activated();
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; mb.Invoke("Awake"); }
            if (mb.enabled && mb.gameObject.activeInHierarchy) mb.Invoke("OnEnable");
        }

        internal void Deactivated()
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                mb.StopAllCoroutines();
                if (mb.enabled && mb.awoken) mb.Invoke("OnDisable");
            }
            foreach (var child in transform.children.ToList())
                if (child.gameObject.activeSelfValue) child.gameObject.Deactivated();
        }

        /// <summary>
        /// No script receives OnDestroy here, whereas the engine calls it on the scripts of a
        /// destroyed object that has been active.
        /// </summary>
        internal void DestroyNow()
        {
            if (activeInHierarchy) Deactivated();
            activeSelfValue = false;
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyNow();
            foreach (var c in components) c.destroyed = true;
            destroyed = true;
            transform.SetParent(null);
            Engine.roots.Remove(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // A component whose class has no parameterless constructor (IgraPodaci) is made as the engine makes it, without one.
            var c = (Component)(ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type));
            c.gameObject = this;
            if (ctor == null && c is Behaviour behaviour) behaviour.enabled = true;
            if (c is MonoBehaviour script && script.coroutines == null) script.coroutines = new List<Coroutine>();
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !Engine.loading) Wake(mb);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.components.OfType<T>());
            foreach (var child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }

        /// <summary>Calls every method of that name on this object's scripts; as the engine, a message that nothing receives is logged, not thrown.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                    received |= mb.Invoke(methodName, value, value != null);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Finds an active object by name, or by a path 'a/b/c' of names down the hierarchy.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (var go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
                if (i == 0 && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.activeSelfValue = activeSelfValue;
            copy.tag = tag;
            map[this] = copy;
            var tr = copy.transform;
            map[transform] = tr;
            tr.localPosition = transform.localPosition;
            tr.localRotation = transform.localRotation;
            tr.localScale = transform.localScale;
            if (parent != null) tr.SetParent(parent, false);
            foreach (var c in components.Skip(1))
            {
                var clone = c.CloneFor(copy);
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in transform.children.ToList()) child.gameObject.CloneTree(tr, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        internal virtual Component CloneFor(GameObject owner)
        {
            // MemberwiseClone copies every field, private and non-serialized ones included. The
            // engine's copy carries over only serialized fields and leaves the others as a new
            // instance has them.
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so switching it calls neither OnEnable nor OnDisable, unlike the
        /// engine's enabled property, which does.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal object waitingFor;
        internal bool done;
        internal int resumedFrame = Time.frameCount;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        internal bool Step()
        {
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                waitingFor = top.Current is WaitForSeconds w ? (object)(Time.time + w.seconds) : top.Current;
                return true;
            }
            done = true;
            return false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override Component CloneFor(GameObject owner)
        {
            var c = (MonoBehaviour)base.CloneFor(owner);
            c.awoken = c.started = false;
            c.coroutines = new List<Coroutine>();
            return c;
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            var m = FindMethod(methodName, 0);
            return m == null ? null : Begin((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, methodName);
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        /// <summary>Runs a coroutine to its next yield; as the engine, an exception in it is logged and ends only that coroutine.</summary>
        internal void Resume(Coroutine co)
        {
            try
            {
                if (!co.Step()) coroutines.Remove(co);
            }
            catch (Exception e)
            {
                coroutines.Remove(co);
                Debug.LogException(e);
            }
        }

        public void StopCoroutine(string methodName) => coroutines.RemoveAll(c => c.methodName == methodName);
        public void StopAllCoroutines() => coroutines.Clear();

        internal MethodInfo FindMethod(string methodName, int parameters)
        {
            for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == methodName && m.GetParameters().Length == parameters) return m;
            return null;
        }

        /// <summary>Calls a method of the script by name, with one argument when given and the method takes one.</summary>
        internal bool Invoke(string methodName, object arg = null, bool withArg = false)
        {
            var m = (withArg ? FindMethod(methodName, 1) : null) ?? FindMethod(methodName, 0);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try
            {
                object result = m.Invoke(this, args);
                if (result is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentValue;
            set => SetParent(value);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            parentValue?.children.Remove(this);
            parentValue = newParent;
            if (newParent != null) { newParent.children.Add(this); Engine.roots.Remove(gameObject); }
            else if (!gameObject.destroyed && !Engine.roots.Contains(gameObject)) Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            bool now = gameObject.activeInHierarchy;
            if (was && !now) gameObject.Deactivated();
            else if (!was && now) gameObject.Activated();
        }

        public Transform root => parentValue == null ? this : parentValue.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>A child by name, or by a path 'a/b' of child names; inactive children too.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Quaternion rotation
        {
            get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
            set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);

        public Vector3 position
        {
            get => parentValue == null ? localPosition : parentValue.TransformPoint(localPosition);
            set => localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
