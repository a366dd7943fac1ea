// Stand-in for the Unity player loop: the loaded scene and its objects, the life cycle (Awake,
// OnEnable, Start, Update, LateUpdate, OnDisable), coroutines, Invoke, SendMessage, Instantiate and
// Destroy, the pointer and keys, trigger contacts, and the printed lines. One frame is 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static void Print(string line) => Out.WriteLine(line);

        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static string sceneName;
        public static int sceneIndex = -1;
        internal static int? pendingLoad;
        internal static List<GameObject> roots = new List<GameObject>();
        static bool building;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static int frame;
        internal static double time, levelStart;
        internal static float timeScale = 1f;
        static bool endOfFrame;

        // Input: the pointer in screen pixels, whether it is held, the keys down this frame, axes.
        public static Vector3 pointer;
        public static bool held;
        static bool wasHeld;
        static GameObject pressed;
        public static GameObject pressTarget;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
        public static int SceneIndex(string name) => int.TryParse(name, out int i) ? i : scenes.FindIndex(s => s.name == name);

        /// <summary>Clears the world, time, input, PlayerPrefs (re-read from PLAYERPREFS) and the seed.</summary>
        public static void Reset()
        {
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); contacts.Clear();
            scenes.Clear(); sceneName = null; sceneIndex = -1; pendingLoad = null;
            frame = 0; time = levelStart = 0; timeScale = 1f;
            held = wasHeld = false; pressed = pressTarget = null; keysDown.Clear(); axes.Clear(); pointer = new Vector3(0, 0, 0);
            Random.Seed(); PlayerPrefs.Load(); Social.Reset();
        }

        /// <summary>Replaces the scene now: DontDestroyOnLoad objects stay, the rest go.</summary>
        public static void LoadScene(int index)
        {
            foreach (var go in roots.ToArray()) if (!go.persistent) Remove(go);
            contacts.Clear();
            sceneIndex = index; sceneName = scenes[index].name; levelStart = time;
            Print($"[scene] {sceneName}");
            building = true;
            var before = roots.ToList();
            try { scenes[index].build(); } finally { building = false; }
            foreach (var go in roots.Except(before).ToArray()) SetLive(go);
            foreach (var go in roots.Except(before).ToArray()) if (go.activeInHierarchy) Activate(go);
        }

        /// <summary>Marks a scene-built object as a prefab: not in the scene, not found, not updated.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            foreach (var t in Tree(go)) t.prefab = true;
            return go;
        }

        internal static void Created(GameObject go)
        {
            roots.Add(go);
            if (!building) go.live = true;
        }

        static void SetLive(GameObject go) { foreach (var g in Tree(go)) g.live = true; }
        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

        /// <summary>Every object of the loaded scene, active or not, in hierarchy order.</summary>
        public static IEnumerable<GameObject> AllObjects() => roots.ToArray().Where(g => g.live && !g.destroyed).SelectMany(Tree);

        // ---- life cycle ----
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Message(mb, "Awake", null);
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, "OnEnable", null);
        }

        internal static void Activate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (go.activeInHierarchy && !mb.destroyed) Wake(mb);
            foreach (var c in go.transform.children.ToArray())
                if (c.gameObject.activeInHierarchy) Activate(c.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                StopCoroutines(c => c.owner == mb);
                if (mb.awoken && mb.enabled) Message(mb, "OnDisable", null);
            }
            foreach (var c in go.transform.children.ToArray())
                if (c.gameObject.activeSelf) Deactivate(c.gameObject);
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a method by name on a script, whatever its access; false if it has none.</summary>
        internal static bool Message(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
            var r = Invoke(mb, m, args);
            if (r is IEnumerator e && name == "Start") StartCoroutine(mb, e, null);
            return true;
        }

        internal static object Convert(object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg)) return arg;
            return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Runs a script's callback; an exception is printed as [error] and the frame goes on.</summary>
        public static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Error(e.InnerException); }
            catch (Exception e) { Error(e); }
            return null;
        }

        static void Error(Exception e) => Print($"[error] {e.GetType().Name}: {e.Message}");

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Print($"[error] Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(which).ToArray()) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Error(e); more = false; }
            if (!more || c.done) { c.done = true; return; }
            c.wait = c.routine.Current;
            c.frame = frame;
            if (c.wait is WaitForSeconds w) c.until = time + w.seconds;
            if (c.wait is WaitForEndOfFrame && endOfFrame) c.frame = frame + 1;
        }

        static bool Ready(Coroutine c)
        {
            if (c.done || c.owner.destroyed) return false;
            switch (c.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame && frame >= c.frame;
                case WaitForSeconds _: return !endOfFrame && frame > c.frame && time + 1e-6 >= c.until;
                case WWW w: return !endOfFrame && w.isDone;
                default: return !endOfFrame && frame > c.frame;
            }
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray()) if (Ready(c)) Advance(c);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        // ---- Instantiate and Destroy ----
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(src, map);
            foreach (var pair in map.ToArray()) if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            copy.name = src.name + "(Clone)";
            copy.transform.localScale = src.transform.lossyScale;
            copy.transform.position = position ?? src.transform.position;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            Created(copy);
            if (!building) SetLive(copy);
            if (copy.activeInHierarchy) Activate(copy);
            return original is GameObject ? (Object)copy : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var t = src.transform is RectTransform r ? new RectTransform { anchoredPosition = r.anchoredPosition, sizeDelta = r.sizeDelta } : new Transform();
            var go = new GameObject(src.name, t) { tag = src.tag };
            if (!src.activeSelf) go.SetActive(false);
            t.CopyFrom(src.transform);
            map[src] = go; map[src.transform] = t;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children)
            {
                t.Attach(CloneTree(child.gameObject, map).transform);
            }
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
            // Copies every instance field declared below the engine base classes, private and
            // non-serialized ones included, and remaps references into the cloned tree. Unity's
            // Instantiate copies only serialized fields.
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(src);
                    if (v is Object o && map.TryGetValue(o, out var m)) v = m;
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out var me)) na.SetValue(me, i);
                        v = na;
                    }
                    f.SetValue(dst, v);
                }
            dst.CopyStateFrom(src);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            doomed.Add((obj, time + t));
        }

        static void Remove(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                foreach (var g in Tree(go))
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Message(mb, "OnDisable", null);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            behaviours.RemoveAll(m => m.destroyed);
        }

        // ---- the frame ----
        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            // Frames otherwise run without waiting, unlike Unity's real-time player loop; only a
            // pending WWW download makes each frame sleep 16 ms.
            if (coroutines.Any(c => c.wait is WWW w && !w.isDone)) System.Threading.Thread.Sleep(16);   // a download runs in real time
            foreach (var mb in behaviours.ToArray())
                if (!mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Message(mb, "Start", null);
                }
            Triggers();
            Mouse();
            Each("Update");
            foreach (var i in invokes.Where(i => time + 1e-6 >= i.at).ToArray())
            {
                invokes.Remove(i);
                if (!i.owner.destroyed) Message(i.owner, i.method, null);
            }
            RunCoroutines();
            Each("LateUpdate");
            endOfFrame = true;
            RunCoroutines();
            endOfFrame = false;
            foreach (var d in doomed.Where(d => time + 1e-6 >= d.at).ToArray()) { doomed.Remove(d); Remove(d.obj); }
            if (pendingLoad.HasValue) { int i = pendingLoad.Value; pendingLoad = null; LoadScene(i); }
            keysDown.Clear();
            frame++;
            time += Time.deltaTime;
        }

        static void Each(string name)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, name, null);
        }

        static void Send(GameObject go, string name, object arg = null)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed) Message(mb, name, arg);
        }

        /// <summary>The object under the pointer that has an enabled collider, nearest the camera first.</summary>
        public static GameObject UnderPointer()
        {
            var cam = Camera.main;
            if (cam == null) return null;
            Vector2 p = cam.ScreenToWorldPoint(pointer);
            var hits = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Select(c => c is Collider c3 && c3.enabled ? (c.gameObject, c3.bounds) : c is Collider2D c2 && c2.enabled ? (c.gameObject, c2.bounds) : (null, default(Bounds)))
                .Where(h => h.Item1 != null && h.Item2.ContainsXY(p)).ToList();
            if (hits.Any(h => h.Item1 == pressTarget)) return pressTarget;
            return hits.OrderBy(h => h.Item2.center.z).ThenBy(h => h.Item2.size.x * h.Item2.size.y).Select(h => h.Item1).FirstOrDefault();
        }

        /// <summary>
        /// Presses, releases, drags and hovers come from x-y bounds tests over 2D and 3D colliders
        /// alike, not from a physics raycast. OnMouseEnter, OnMouseExit and OnMouseUpAsButton are
        /// never sent, unlike Unity.
        /// </summary>
        static void Mouse()
        {
            if (held && !wasHeld) { pressed = UnderPointer(); if (pressed != null) Send(pressed, "OnMouseDown"); }
            else if (!held && wasHeld) { if (pressed != null && !pressed.destroyed) Send(pressed, "OnMouseUp"); pressed = null; }
            else if (held && pressed != null && !pressed.destroyed) Send(pressed, "OnMouseDrag");
            wasHeld = held;
            var over = UnderPointer();
            if (over != null) Send(over, "OnMouseOver");
        }

        /// <summary>
        /// Any two enabled 3D colliders on different objects whose bounds overlap in x and y count
        /// as touching, with z, isTrigger and rigidbodies ignored, unlike Unity's physics. 2D
        /// colliders never get OnTriggerEnter2D or its kin.
        /// </summary>
        static void Triggers()
        {
            var all = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            foreach (var pair in contacts.ToArray())
                if (!all.Contains(pair.Item1) || !all.Contains(pair.Item2)) contacts.Remove(pair);
                else if (!pair.Item1.bounds.OverlapsXY(pair.Item2.bounds))
                {
                    contacts.Remove(pair);
                    Send(pair.Item1.gameObject, "OnTriggerExit", pair.Item2);
                    Send(pair.Item2.gameObject, "OnTriggerExit", pair.Item1);
                }
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && !contacts.Contains((all[i], all[j])) && all[i].bounds.OverlapsXY(all[j].bounds))
                    {
                        contacts.Add((all[i], all[j]));
                        Send(all[i].gameObject, "OnTriggerEnter", all[j]);
                        Send(all[j].gameObject, "OnTriggerEnter", all[i]);
                    }
        }
    }
}
