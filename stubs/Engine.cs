// Stand-in for the engine's player loop: the scene registry and scene loading with deferred
// Awake, prefabs kept out of the scene, the frame loop (Start, FixedUpdate, Update, Invoke,
// coroutines, LateUpdate, OnGUI, end-of-frame destruction), Instantiate's cloning and SendMessage.
// The host program drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour target; public string method; public double time; }
        class Scene { public int index; public string name; public Action build; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Scene> scenes = new List<Scene>();
        static readonly List<KeyValuePair<double, Object>> doomed = new List<KeyValuePair<double, Object>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool building;
        static Scene pending;
        internal static int frame;
        internal static double time;
        internal static int loadedLevel;

        public static void RegisterScene(int index, string name, Action build)
        {
            scenes.Add(new Scene { index = index, name = name, build = build });
        }

        // Forgets every object, scene, timer and setting: a fresh start of the engine.
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.comps) c.destroyed = true; }
            objects.Clear(); scenes.Clear(); doomed.Clear(); coroutines.Clear(); invokes.Clear();
            frame = 0; time = 0; pending = null; building = false;
            Time.timeScale = 1f;
            Input.Clear();
            GUI.tooltip = ""; GUI.skin = null; GUI.click = null; GUI.labels.Clear();
        }

        internal static void RequestLoad(object level)
        {
            pending = scenes.FirstOrDefault(s => level is int i ? s.index == i : s.name == (string)level);
            if (pending == null) Debug.LogError("Scene '" + level + "' couldn't be loaded because it has not been added to the build settings.");
        }

        // Loads a scene now: every object not kept by DontDestroyOnLoad goes, then the scene is
        // built and its objects are awakened in creation order.
        public static void LoadScene(object level)
        {
            RequestLoad(level);
            Scene s = pending;
            pending = null;
            if (s == null) return;
            foreach (GameObject go in objects.Where(g => !g.transform.root.gameObject.keep).ToList()) Kill(go);
            loadedLevel = s.index;
            building = true;
            try { s.build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToList()) Awaken(go);
        }

        // Marks an object and its children as a prefab: kept out of the scene, only instantiated.
        public static GameObject Prefab(GameObject root)
        {
            foreach (Transform t in Subtree(root.transform)) { t.gameObject.isPrefab = true; objects.Remove(t.gameObject); }
            return root;
        }

        // A snapshot of the scene's objects: destroyed ones leave the list at once.
        public static IEnumerable<GameObject> Live() { return objects.ToList(); }

        // Every object of the scene, inactive ones too, by name.
        public static List<GameObject> FindAll(string name) { return objects.Where(g => g.name == name).ToList(); }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<Transform> Subtree(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToList())
                foreach (Transform d in Subtree(c)) yield return d;
        }

        static bool Quiet(GameObject go) { return building || go.isPrefab || go.destroyed; }

        internal static void Added(Component c)
        {
            if (!Quiet(c.go) && c.go.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (mb.on && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
            }
            else if (c is Behaviour b && b.on) b.Switched(true);
        }

        static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy || go.isPrefab) return;
            foreach (Component c in go.comps.ToList()) Wake(c);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (Quiet(go)) return;
            bool now = go.activeInHierarchy;
            if (was == now) return;
            foreach (Transform t in Subtree(go.transform))
            {
                GameObject g = t.gameObject;
                if (t != go.transform && !g.active) continue;
                if (now) Awaken(g);
                else foreach (Component c in g.comps.ToList()) Sleep(c);
            }
        }

        static void Sleep(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.on && mb.awoken) Call(mb, "OnDisable");
                foreach (var co in mb.routines.ToList()) Stop(co);
            }
            else if (c is Behaviour b && b.on) b.Switched(false);
        }

        internal static void EnabledChanged(Behaviour b, bool on)
        {
            if (Quiet(b.go)) return;
            if (b is MonoBehaviour mb)
            {
                if (!mb.awoken) return;
                Call(mb, on ? "OnEnable" : "OnDisable");
            }
            else b.Switched(on);
        }

        // ---- destruction ----

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            doomed.Add(new KeyValuePair<double, Object>(t > 0 ? time + t : -1, obj));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go) { Kill(go); return; }
            if (obj is Component c)
            {
                if (c is Transform) { Kill(c.go); return; }
                if (c.go.activeInHierarchy) Sleep(c);
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.go.comps.Remove(c);
                c.destroyed = true;
                return;
            }
            obj.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy && !go.isPrefab) foreach (Component c in go.comps.ToList()) Sleep(c);
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
            foreach (MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToList())
                if (mb.awoken) Call(mb, "OnDestroy");
            go.destroyed = true;
            foreach (Component c in go.comps) c.destroyed = true;
            Transform p = go.transform.parentT;
            if (p != null) p.children.Remove(go.transform);
            objects.Remove(go);
        }

        // ---- the frame loop ----

        public static void Frame()
        {
            frame++;
            // Every frame lasts a fixed 0.02 s of scaled time and runs FixedUpdate exactly once,
            // or not at all when time is stopped. Unity differs: its frame time varies and it runs
            // FixedUpdate as many times as fixed steps fit into the frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            time += Time.deltaTime;
            var behaviours = Behaviours();
            foreach (var mb in behaviours)
                if (!mb.started && Running(mb))
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                }
            if (Time.timeScale > 0) Each(behaviours, "FixedUpdate");
            Each(behaviours, "Update");
            foreach (GameObject go in Live())
                foreach (var agent in go.comps.OfType<NavMeshAgent>().ToList())
                    if (agent.isActiveAndEnabled) agent.Move();
            foreach (var inv in invokes.Where(i => i.time <= time + 1e-6).ToList())
            {
                invokes.Remove(inv);
                if (!inv.target.destroyed) Call(inv.target, inv.method);
            }
            foreach (var co in coroutines.ToList()) if (Due(co)) Step(co);
            Each(behaviours, "LateUpdate");
            GUI.BeginFrame();
            Each(behaviours, "OnGUI");
            GUI.EndFrame();
            foreach (var d in doomed.Where(d => d.Key <= time + 1e-6).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.Value);
            }
            Input.EndFrame();
            if (pending != null) LoadScene(pending.index);
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds * 50);
            for (int i = 0; i < n; i++) Frame();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
        }

        static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.isActiveAndEnabled; }

        static void Each(List<MonoBehaviour> behaviours, string method)
        {
            foreach (var mb in behaviours)
                if (mb.started && Running(mb)) Call(mb, method);
        }

        // ---- coroutines and Invoke ----

        static bool Due(Coroutine co)
        {
            if (co.done) return false;
            if (co.waitFor != null) return co.waitFor.done;
            return frame >= co.resumeFrame && time >= co.resumeTime - 1e-6;
        }

        internal static void Step(Coroutine co)
        {
            co.waitFor = null;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || co.done) { Stop(co); return; }
            co.resumeFrame = frame + 1;
            co.resumeTime = 0;
            object y = co.routine.Current;
            // A WaitForSeconds counts scaled time from the current frame. Any other yielded value
            // resumes on the next frame, so yield instructions that Unity times specially are not
            // told apart here.
            if (y is WaitForSeconds w) co.resumeTime = time + w.seconds;
            else if (y is Coroutine c) co.waitFor = c;
            else if (y is IEnumerator nested) co.waitFor = co.owner.StartCoroutine(nested);
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            co.owner.routines.Remove(co);
        }

        internal static void Schedule(MonoBehaviour mb, string method, float delay)
        {
            invokes.Add(new Invocation { target = mb, method = method, time = time + delay });
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).ToList();
                found = all.FirstOrDefault(m => m.GetParameters().Length == args) ?? all.FirstOrDefault(m => m.GetParameters().Length <= 1);
            }
            return methods[key] = found;
        }

        static object Call(MonoBehaviour mb, string method, object arg = null, bool withArg = false)
        {
            var m = FindMethod(mb.GetType(), method, withArg ? 1 : 0);
            if (m == null) return null;
            var ps = m.GetParameters();
            try { return m.Invoke(mb, ps.Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        // Calls METHOD on every script of an active object; true when one had it.
        internal static bool Deliver(GameObject go, string method, object arg)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (var mb in go.comps.OfType<MonoBehaviour>().ToList())
                if (FindMethod(mb.GetType(), method, arg == null ? 0 : 1) != null)
                {
                    any = true;
                    Call(mb, method, arg, arg != null);
                }
            return any;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(src, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            copy.name = src.name + "(Clone)";
            if (position.HasValue) { copy.transform.localPosition = position.Value; copy.transform.localRotation = rotation.Value; }
            else { copy.transform.localPosition = src.transform.position; copy.transform.localRotation = src.transform.rotation; }
            foreach (Transform t in Subtree(copy.transform)) Register(t.gameObject);
            if (!building) foreach (Transform t in Subtree(copy.transform)) Awaken(t.gameObject);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); }
            foreach (Component c in src.comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = go;
                go.comps.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    // Non-public fields of game scripts are never copied, unlike Unity, which also
                    // copies private fields marked SerializeField. Private fields of engine types
                    // are copied.
                    if (t.Assembly != engine && !f.IsPublic) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            if (v is Events.UnityEvent e) return e.CopyFor(t => Remap(t, map));
            if (v is Array a)
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var item in list) n.Add(Remap(item, map));
                return n;
            }
            // Any other reference, such as an instance of a plain serializable class, is shared
            // between the original and the clone, unlike Unity, which gives the clone its own
            // copy.
            return v;
        }
    }
}
