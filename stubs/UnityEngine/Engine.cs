// Stand-in for Unity's player loop internals (UnityEngine): scene list, lifecycle and SendMessage calls by reflection, Invoke timers, Destroy queue, Instantiate copying, LoadLevel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();          // creation order, prefabs too
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // order added
        static readonly List<MonoBehaviour> builderList = new List<MonoBehaviour>();
        static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static long nextOrder;
        static string pendingLevel;
        static bool inBuilder, loading;
        internal static bool inFrame;

        internal static void Register(GameObject go) => objects.Add(go);

        internal static IEnumerable<GameObject> LiveScene()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject g = objects[i];
                if (!g.destroyed && !g.IsPrefabPart)
                    yield return g;
            }
        }

        // ---- lifecycle ----

        static void Adopt(MonoBehaviour mb)
        {
            mb.order = nextOrder++;
            behaviours.Add(mb);
            if (inBuilder)
            {
                mb.builderPending = true;
                builderList.Add(mb);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Adopt(mb);
                Activate(mb);
            }
        }

        // Awake (once) and OnEnable, if the component is in the scene, active and enabled.
        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.IsGone || mb.builderPending || mb.owner.IsPrefabPart || !mb.owner.activeInHierarchy)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.IsGone || !mb.owner.activeInHierarchy)
                    return;
            }
            if (mb.enabled && !mb.onEnabled)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(MonoBehaviour mb, bool force = false)
        {
            if (!mb.onEnabled || (!force && mb.enabled && mb.owner.activeInHierarchy))
                return;
            mb.onEnabled = false;
            Call(mb, "OnDisable");
        }

        // The object's activeInHierarchy flipped: the same for its children that are active themselves.
        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (nowActive)
                        Activate(mb);
                    else
                        Deactivate(mb);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.owner.activeFlag)
                    ActivationChanged(child.owner, nowActive);
        }

        static bool Runs(MonoBehaviour mb) =>
            !mb.IsGone && mb.onEnabled && mb.enabled && mb.owner.activeInHierarchy && !mb.owner.IsPrefabPart;

        internal static void RunFrame()
        {
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
                if (!mb.started && mb.awoken && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (MonoBehaviour mb in all)
                if (mb.started && Runs(mb))
                    Call(mb, "Update");
            RunInvokes();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Runs(mb))
                    Call(mb, "LateUpdate");
            RunDestroys();
        }

        // Due Invoke / InvokeRepeating calls, oldest first; a repeating one catches up if frames are slow.
        static void RunInvokes()
        {
            float now = Time.time;
            var due = new List<(MonoBehaviour mb, MonoBehaviour.Pending p)>();
            foreach (MonoBehaviour mb in behaviours)
                if (!mb.IsGone && !mb.owner.IsPrefabPart)
                    foreach (MonoBehaviour.Pending p in mb.invokes)
                        if (p.due <= now)
                            due.Add((mb, p));
            foreach (var (mb, p) in due.OrderBy(d => d.p.due).ThenBy(d => d.mb.order))
            {
                for (int n = 0; n < 1000 && !mb.IsGone && mb.invokes.Contains(p) && p.due <= now; n++)
                {
                    if (p.rate < 0)
                        mb.invokes.Remove(p);
                    else
                        p.due = p.rate > 0 ? p.due + p.rate : now + 1e-4f;
                    Call(mb, p.method);
                }
            }
        }

        // ---- reflection: lifecycle messages, SendMessage, Invoke ----

        // Methods of that name (public or not, inherited too, most derived first) with 0 or 1 parameter.
        static MethodInfo[] Candidates(Type type, string name)
        {
            lock (methodCache)
            {
                if (methodCache.TryGetValue((type, name), out MethodInfo[] found))
                    return found;
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                            list.Add(m);
                found = list.ToArray();
                methodCache[(type, name)] = found;
                return found;
            }
        }

        // With an argument: a one-parameter method that accepts it, else a parameterless one.
        internal static MethodInfo FindMethod(Type type, string name, bool hasArg, object arg)
        {
            MethodInfo[] cands = Candidates(type, name);
            if (hasArg)
                foreach (MethodInfo m in cands)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (arg == null
                            ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null
                            : ps[0].ParameterType.IsInstanceOfType(arg)))
                        return m;
                }
            return cands.FirstOrDefault(m => m.GetParameters().Length == 0);
        }

        static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false, null);
            if (m != null)
                Invoke(mb, m, null);
        }

        // A script's exception is reported and the loop goes on, as Unity logs and goes on.
        static void Invoke(MonoBehaviour target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.Error.WriteLine($"[error] {target.GetType().Name}.{m.Name}: {inner.Message}");
            }
        }

        // To every script of an active object that has the method (none having it is not an error here).
        internal static void Send(GameObject go, string name, bool hasArg, object arg)
        {
            if (go == null || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.IsGone)
                    continue;
                MethodInfo m = FindMethod(mb.GetType(), name, hasArg, arg);
                if (m != null)
                    Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
        }

        // ---- Destroy ----

        internal static void QueueDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + Math.Max(delay, 0f)));

        static void RunDestroys()
        {
            for (int round = 0; round < 10; round++)
            {
                float now = Time.time;
                var due = destroyQueue.Where(d => d.due <= now).ToList();
                if (due.Count == 0)
                    break;
                destroyQueue.RemoveAll(d => d.due <= now);
                foreach (var d in due)
                    DestroyNow(d.obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.IsGone)
                return;
            if (obj is GameObject go)
                DestroyTree(go);
            else if (obj is Transform)
                Console.Error.WriteLine("[error] Destroy: a Transform cannot be destroyed; destroy its GameObject");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb, true);
                    if (mb.awoken)
                        Call(mb, "OnDestroy");
                    mb.invokes.Clear();
                }
                c.destroyed = true;
                c.owner.components.Remove(c);
                behaviours.RemoveAll(b => ReferenceEquals(b, c));
            }
            else
                obj.destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.owner, into);
        }

        // OnDisable then OnDestroy over the object and its children, then they compare equal to null.
        static void DestroyTree(GameObject root)
        {
            var tree = new List<GameObject>();
            Collect(root, tree);
            List<MonoBehaviour> scripts = tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in scripts)
                Deactivate(mb, true);
            foreach (MonoBehaviour mb in scripts)
                if (mb.awoken)
                    Call(mb, "OnDestroy");
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                    c.destroyed = true;
            }
            foreach (MonoBehaviour mb in scripts)
                mb.invokes.Clear();
            root.transform.parentT?.children.Remove(root.transform);
            root.transform.parentT = null;
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        // ---- LoadLevel ----

        internal static void RequestLoad(string name)
        {
            if (name == null || !scenes.ContainsKey(name))
            {
                Console.Error.WriteLine($"[error] Application.LoadLevel: no scene named {name}");
                return;
            }
            pendingLevel = name;
            if (!inFrame)
                RunPendingLoads();
        }

        internal static void RunPendingLoads()
        {
            if (loading)
                return;
            loading = true;
            try
            {
                for (int n = 0; n < 100 && pendingLevel != null; n++)
                {
                    string name = pendingLevel;
                    pendingLevel = null;
                    Load(name);
                }
            }
            finally
            {
                loading = false;
            }
        }

        static bool Kept(GameObject g)
        {
            for (Transform t = g.transform; t != null; t = t.parentT)
                if (t.owner.keepOnLoad)
                    return true;
            return false;
        }

        static void Load(string name)
        {
            List<GameObject> scene = LiveScene().ToList();
            foreach (GameObject g in scene)
                if (Kept(g) && g.transform.parentT != null && !Kept(g.transform.parentT.owner))
                    g.transform.parent = null;
            foreach (GameObject g in scene)
                if (!g.destroyed && g.transform.parentT == null && !Kept(g))
                    DestroyTree(g);
            destroyQueue.RemoveAll(d => d.obj.IsGone);

            Host.LoadedLevelName = name;
            inBuilder = true;
            try
            {
                scenes[name]();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"[error] Scene.{name}: {e.Message}");
            }
            finally
            {
                inBuilder = false;
            }
            List<MonoBehaviour> built = builderList.ToList();
            builderList.Clear();
            foreach (MonoBehaviour mb in built)
                mb.builderPending = false;
            foreach (MonoBehaviour mb in built)
                Activate(mb);
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                Console.Error.WriteLine("[error] Instantiate: the object to copy is null");
                return null;
            }
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object plain = original.RawCopy();
                plain.name = original.name + "(Clone)";
                return plain;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            GameObject root = CopyTree(src, null, map, made);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = placed ? position : src.transform.position;
            root.transform.localRotation = placed ? rotation : src.transform.rotation;
            foreach (Component c in made)
            {
                Remap(c, map);
                c.OnCopied();
            }
            var scripts = made.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour mb in scripts)
                Adopt(mb);
            foreach (MonoBehaviour mb in scripts)
                Activate(mb);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            var dst = new GameObject(src.name);
            dst.tag = src.tag;
            dst.activeFlag = src.activeFlag;
            Transform st = src.transform, dt = dst.transform;
            map[src] = dst;
            map[st] = dt;
            if (parent != null)
            {
                dt.parentT = parent;
                parent.children.Add(dt);
            }
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed)
                    continue;
                // Every field is copied, private and non-serialized ones too; Unity's Instantiate
                // copies only serialized fields.
                var copy = (Component)c.RawCopy();
                copy.owner = dst;
                if (copy is MonoBehaviour mb)
                {
                    mb.awoken = mb.onEnabled = mb.started = mb.builderPending = false;
                    mb.invokes = new List<MonoBehaviour.Pending>();
                }
                dst.components.Add(copy);
                map[c] = copy;
                made.Add(copy);
            }
            foreach (Transform child in st.children.ToArray())
                if (!child.owner.destroyed)
                    CopyTree(child.owner, dt, map, made);
            return dst;
        }

        // Script fields that point inside the copied hierarchy now point to the copies; arrays and
        // lists get their own copy; delegates are not carried over (Unity does not copy them).
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v == null)
                        continue;
                    if (v is Delegate)
                        f.SetValue(c, null);
                    else
                    {
                        object nv = CopyValue(v, map);
                        if (!ReferenceEquals(nv, v))
                            f.SetValue(c, nv);
                    }
                }
        }

        static object MapRef(object v, Dictionary<Object, Object> map) =>
            v is Object o && map.TryGetValue(o, out Object n) ? n : v;

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object)
                return MapRef(v, map);
            if (v is Array a && a.Rank == 1)
            {
                var b = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < b.Length; i++)
                        b.SetValue(MapRef(b.GetValue(i), map), i);
                return b;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                    list.Add(MapRef(item, map));
                return list;
            }
            // Instances of other reference types, such as serializable classes, stay shared with
            // the original; Unity's Instantiate gives the copy its own.
            return v;
        }
    }
}
