// Stand-in for the Unity engine: the player loop (life cycle, coroutines, fixed step), Instantiate and
// the host-side entry (EngineHost). A plain model of what Unity documents, not a rebuild of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Drops every object, pref, listener and timer, and lists the build's scenes. Objects made
        // before the first LoadScene go into an untitled scene.
        public static void Reset(params (string name, Action layout)[] scenes)
        {
            foreach (GameObject g in Engine.objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            Engine.pending.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1f;
            Engine.now = Engine.fixedTime = 0;
            Engine.frame = 0;
            Input.mousePosition = Vector3.zero;
            Screen.SetResolution(1024, 768, false);
            Advertisements.Advertisement.Reset();
            SceneManager.build = scenes.ToList();
            SceneManager.Clear(-1, "");
        }

        // An object in no scene: it takes no part in frames or Find, and Instantiate copies it into the scene.
        public static GameObject Prefab(string name)
        {
            int scene = SceneManager.creation;
            SceneManager.creation = SceneManager.PrefabHandle;
            try { return new GameObject(name); }
            finally { SceneManager.creation = scene; }
        }

        // Lays objects out as a scene load does: OnEnable runs once the action has set every field.
        public static void Layout(Action layout) => Engine.Layout(layout);

        // One frame of deltaTime seconds: Start where due, fixed steps, Update, coroutines, LateUpdate.
        public static void RunFrame(float deltaTime)
        {
            Engine.frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Engine.now += Time.deltaTime;
            Engine.StartPass();
            float frameDelta = Time.deltaTime;
            while (Engine.fixedTime + Time.fixedDeltaTime <= Engine.now + 1e-6)
            {
                Engine.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Engine.Each("FixedUpdate");
                foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) body.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;
            Engine.Each("Update");
            Engine.RunCoroutines();
            Engine.Each("LateUpdate");
            Array.Clear(Input.down, 0, 3);
            Array.Clear(Input.up, 0, 3);
        }

        public static void RunFrames(int count, float deltaTime)
        {
            for (int i = 0; i < count; i++) RunFrame(deltaTime);
        }
    }

    static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static double now, fixedTime;
        internal static int frame, deferring;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> Live()
        {
            objects.RemoveAll(g => g.destroyed);
            return objects.Where(g =>
            {
                int scene = g.transform.root.gameObject.scene;
                return scene == SceneManager.DontDestroyHandle || SceneManager.loaded.Contains(scene);
            }).ToList();
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        internal static object Call(MonoBehaviour mb, string name) => Find(mb.GetType(), name)?.Invoke(mb, null);

        static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.gameObject != null && mb.enabled && mb.gameObject.activeInHierarchy && !mb.gameObject.isPrefab;

        /// <summary>
        /// Only OnEnable is called when a behaviour comes alive; this engine never calls Awake,
        /// which Unity runs before the first OnEnable of each created or loaded behaviour.
        /// </summary>
        internal static void Enabled(MonoBehaviour mb)
        {
            if (deferring > 0) pending.Add(mb);
            else if (Running(mb)) Call(mb, "OnEnable");
        }

        internal static void Layout(Action layout)
        {
            deferring++;
            try { layout?.Invoke(); }
            finally { deferring--; }
            if (deferring > 0) return;
            List<MonoBehaviour> due = pending.Distinct().ToList();
            pending.Clear();
            foreach (MonoBehaviour mb in due) if (Running(mb)) Call(mb, "OnEnable");
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject g, bool activeOnly) =>
            ActiveTree(g, activeOnly).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(mb => mb.enabled).ToList();
        internal static IEnumerable<GameObject> ActiveTree(GameObject g, bool activeOnly) =>
            new[] { g }.Concat(g.transform.children.Select(c => c.gameObject).Where(c => !activeOnly || c.activeSelf).SelectMany(c => ActiveTree(c, activeOnly)));

        internal static void ActiveChanged(GameObject g, bool active)
        {
            if (g.isPrefab) return;
            foreach (MonoBehaviour mb in Behaviours(g, true))
            {
                if (active) Enabled(mb);
                else { Call(mb, "OnDisable"); coroutines.RemoveAll(c => c.owner == mb); }
            }
        }

        // A destroyed behaviour's coroutines end at the next coroutine pass, which skips dead owners.
        internal static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject != null && !c.gameObject.isPrefab)
            {
                if (mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void DestroyGameObject(GameObject g)
        {
            foreach (GameObject o in ActiveTree(g, false).ToList())
            {
                foreach (Component c in o.components.ToList()) DestroyComponent(c);
                o.destroyed = true;
            }
            g.transform._parent?.children.Remove(g.transform);
        }

        static List<MonoBehaviour> LiveBehaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void StartPass()
        {
            for (bool found = true; found;)
            {
                found = false;
                foreach (MonoBehaviour mb in LiveBehaviours())
                {
                    if (mb.started || !Running(mb)) continue;
                    mb.started = found = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                }
            }
        }

        internal static void Each(string method)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && Running(mb)) Call(mb, method);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator e = co.stack.Peek();
                if (!e.MoveNext()) { co.stack.Pop(); continue; }
                if (e.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = e.Current;
                co.frame = frame;
                if (e.Current is WaitForSeconds w) co.until = now + w.seconds;
                return;
            }
            co.done = true;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForSeconds _: return now + 1e-5 >= co.until;
                case CustomYieldInstruction y: return !y.keepWaiting;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return frame > co.frame;
            }
        }

        internal static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (!Ready(co)) continue;
                Advance(co);
                if (co.done) coroutines.Remove(co);
            }
        }

        internal static T Instantiate<T>(T original, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            // When Instantiate runs inside an outer Layout, the copies' OnEnable waits until that
            // outer layout ends; in Unity, OnEnable has run by the time Instantiate returns.
            Layout(() =>
            {
                copy = CopyTree(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform))
                    {
                        CopyFields(c, pair.Value, c.GetType(), typeof(Component), map);
                        if (pair.Value is MonoBehaviour mb) Enabled(mb);
                    }
                copy.name = source.name + "(Clone)";
                copy.transform.localPosition = position ?? source.transform.position;
            });
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag };
            // The copy keeps only sizeDelta of the RectTransform's layout; Unity's Instantiate
            // copies anchors, pivot and the rest as well.
            if (source.transform is RectTransform rt) g.AddComponent<RectTransform>().sizeDelta = rt.sizeDelta;
            map[source] = g;
            map[source.transform] = g.transform;
            g.SetActive(source.activeSelf);
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localScale = source.transform.localScale;
            g.transform.eulerAngles = source.transform.eulerAngles;
            foreach (Transform child in source.transform.children.ToList()) CopyTree(child.gameObject, g.transform, map);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = g;
                g.components.Add(made);
                map[c] = made;
            }
            return g;
        }

        // Unity copies serialized fields: public or [SerializeField], not [NonSerialized], of
        // serializable types; references into the original point at the copies.
        static void CopyFields(object from, object to, Type type, Type stop, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Clone(f.GetValue(from), map, out object value))
                        f.SetValue(to, value);
        }

        static bool Clone(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            Type t = value?.GetType();
            switch (value)
            {
                case null: return true;
                case Object o: copy = map.TryGetValue(o, out Object m) ? m : o; return true;
                case UnityEvent e: copy = e.Copy(); return true;
                case string _: return true;
                case Array a:
                    Array array = Array.CreateInstance(t.GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) if (Clone(a.GetValue(i), map, out object item)) array.SetValue(item, i);
                    copy = array;
                    return true;
                case IList list when t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(t);
                    foreach (object element in list) if (Clone(element, map, out object item)) newList.Add(item);
                    copy = newList;
                    return true;
            }
            // Any value type is copied as is here, even a struct without [Serializable], which
            // Unity's Instantiate leaves at its default.
            if (t.IsValueType) return true;
            if (!t.IsSerializable || t.FullName.StartsWith("System.") || value is Delegate) return false;
            copy = Activator.CreateInstance(t, true);
            CopyFields(value, copy, t, null, map);
            return true;
        }
    }
}
