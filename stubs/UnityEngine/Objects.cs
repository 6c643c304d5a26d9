// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour (UnityEngine): null-after-Destroy, Instantiate, activation, SendMessage, Invoke.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value ?? ""; }

        internal virtual bool IsGone => destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.IsGone;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        internal Object RawCopy() => (Object)MemberwiseClone();

        // Takes effect at the end of the frame, or once t seconds have passed.
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
                Engine.QueueDestroy(obj, t);
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.keepOnLoad = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate(original, true, position, rotation);

        public static Object Instantiate(Object original) =>
            Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool keepOnLoad;
        internal bool isPrefabRoot;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.owner = this;
            components.Add(t);
            Engine.Register(this);
        }

        public Transform transform => (Transform)components[0];
        /// <summary>
        /// Any string is accepted as a tag here, and null becomes Untagged; Unity throws when a tag
        /// that is not defined is set.
        /// </summary>
        public string tag { get => tagName; set => tagName = value ?? "Untagged"; }
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();

        public bool activeSelf => activeFlag;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                    if (!t.owner.activeFlag)
                        return false;
                return true;
            }
        }

        [Obsolete("Use SetActive / activeSelf / activeInHierarchy.")]
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        internal bool IsPrefabPart => transform.root.owner.isPrefabRoot;

        public void SetActive(bool value)
        {
            if (activeFlag == value)
                return;
            bool before = activeInHierarchy;
            activeFlag = value;
            if (before != activeInHierarchy && !destroyed)
                Engine.ActivationChanged(this, !before);
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public void SendMessage(string methodName) => Engine.Send(this, methodName, false, null);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, true, value);

        // First / every active scene object with that tag (prefabs never).
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.LiveScene().FirstOrDefault(g => g.tagName == tag && g.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives an empty array here, and the single-object search above
        /// gives null; Unity throws for both.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.LiveScene().Where(g => g.tagName == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public override string name { get => owner?.name ?? ""; set { if (owner != null) owner.name = value; } }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public Renderer renderer => owner.renderer;
        public Collider collider => owner.collider;

        [Obsolete("Use gameObject.SetActive / activeInHierarchy.")]
        public bool active { get => owner.activeInHierarchy; set => owner.SetActive(value); }

        internal override bool IsGone => destroyed || owner == null || owner.destroyed;

        public bool CompareTag(string tag) => owner.tag == tag;
        public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
        public void SendMessage(string methodName) => owner.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);

        // Called on a fresh copy made by Instantiate, to unshare per-instance state.
        internal virtual void OnCopied() { }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value)
                    return;
                enabledFlag = value;
                if (this is MonoBehaviour mb && owner != null && owner.activeInHierarchy)
                {
                    if (value)
                        Engine.Activate(mb);
                    else
                        Engine.Deactivate(mb);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal sealed class Pending
        {
            public string method;
            public float due;
            public float rate; // < 0: once
        }

        internal bool awoken, onEnabled, started, builderPending;
        internal List<Pending> invokes = new List<Pending>();
        internal long order;

        public void Invoke(string methodName, float time) => AddInvoke(methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            AddInvoke(methodName, time, Math.Max(repeatRate, 0f));

        void AddInvoke(string methodName, float time, float rate)
        {
            if (Engine.FindMethod(GetType(), methodName, false, null) == null)
            {
                Console.Error.WriteLine($"[error] {GetType().Name}.Invoke: method {methodName} not found");
                return;
            }
            invokes.Add(new Pending { method = methodName, due = Time.time + Math.Max(time, 0f), rate = rate });
        }

        public void CancelInvoke(string methodName) => invokes.RemoveAll(p => p.method == methodName);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
