// Stand-in for the Unity engine's player loop: scenes, messages by name, the frame clock, Invoke
// and coroutines. Not part of Unity's API: the start (example/) and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<GameObject> tapped = new List<GameObject>();
        static bool building, quitRequested;
        static string nextScene;
        internal static double time, levelLoadTime;
        internal static int frameCount;

        public static string SceneName { get; private set; }
        public static bool HasQuit { get; private set; }

        /// <summary>The live objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(go => go.alive).ToList(); } }

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        /// <summary>Loads a scene at once, as the player does with the first scene.</summary>
        public static void LoadScene(string name)
        {
            nextScene = name;
            LoadPending();
        }

        internal static void RequestLoad(string name) { nextScene = name; }
        internal static void RequestQuit() { quitRequested = true; }

        /// <summary>The first live object with this name, an active one before an inactive one.</summary>
        public static GameObject Find(string name)
        {
            var named = Objects.Where(go => go.name == name).ToList();
            return named.FirstOrDefault(go => go.activeInHierarchy) ?? named.FirstOrDefault();
        }

        // Input for the next frame.
        public static void PressKey(string key) { Input.keys.Add(key); }
        public static void SetTouch(Touch touch) { Input.touchList = new[] { touch }; if (touch.phase == TouchPhase.Ended) Input.mouseUp = true; }

        /// <summary>A tap on a 3D object in the next frame; null, or why it can't be tapped.</summary>
        public static string Tap(GameObject go)
        {
            // No ray is cast and no camera is needed here: the tap reaches the object even when
            // another collider lies in front of it, whereas Unity sends mouse messages only to the
            // collider that the camera's ray hits first.
            if (!go.activeInHierarchy) return go.name + " is not active";
            if (!go.components.OfType<Collider>().Any(c => c.enabled))
                return go.name + " has no enabled collider";
            tapped.Add(go);
            Input.mouseUp = true;
            return null;
        }

        /// <summary>Sends a message to the behaviours of an active object, as physics does.</summary>
        public static void SendMessage(GameObject go, string message)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.alive) Send(mb, message);
        }

        public static void Wait(float seconds)
        {
            double end = time + seconds - 1e-6;
            do Frame(); while (time < end && !HasQuit);
        }

        public static void Frame()
        {
            frameCount++;
            // Each frame lasts exactly one over the target rate, or 1/30 s when no rate is set, so
            // time moves in fixed steps, unlike Unity, where Time.deltaTime is the measured length
            // of the last frame.
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            time += Time.deltaTime;
            StartPending();
            foreach (GameObject go in tapped.ToList())
            {
                foreach (MonoBehaviour mb in Enabled(go)) Send(mb, "OnMouseDown");
                foreach (MonoBehaviour mb in Enabled(go)) Send(mb, "OnMouseUp");
            }
            tapped.Clear();
            SendToStarted("Update");
            RunTimers();
            RunCoroutines();
            SendToStarted("LateUpdate");
            DestroyNow(doomed.ToList());
            doomed.Clear();
            LoadPending();
            if (quitRequested) Quit();
            Input.Clear();
        }

        /// <summary>Clears the world for a new run (tests), without sending any message.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); timers.Clear(); coroutines.Clear(); doomed.Clear(); tapped.Clear();
            time = levelLoadTime = 0; frameCount = 0;
            quitRequested = HasQuit = false;
            nextScene = SceneName = null;
            Application.targetFrameRate = -1;
            AudioListener.volume = 1f;
            Input.Clear();
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        // Each behaviour is checked as the loop reaches it: an earlier one may have disabled it.
        static void SendToStarted(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.alive && mb.onEnabled && mb.started) Send(mb, message);
        }

        static IEnumerable<MonoBehaviour> Enabled(GameObject go)
        {
            return go.components.OfType<MonoBehaviour>().Where(mb => mb.alive && mb.onEnabled).ToList();
        }

        static void LoadPending()
        {
            if (nextScene == null) return;
            string name = nextScene;
            nextScene = null;
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            DestroyNow(objects.Where(go => go.transform.parent == null && !go.kept && go.alive).Cast<Object>().ToList());
            SceneName = name;
            levelLoadTime = time;
            building = true;
            try { build(); } finally { building = false; }
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null && go.alive) Wake(go);
            // A scene starts before anything can reach it.
            StartPending();
        }

        static void StartPending()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.alive && mb.onEnabled && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
        }

        static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.alive && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            HasQuit = true;
        }

        // Activation: Awake the first time, then OnEnable, for each behaviour of the active part.
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.alive) continue;
                if (!go.activeInHierarchy) return;
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                if (mb.enabled && !mb.onEnabled && go.activeInHierarchy)
                {
                    mb.onEnabled = true;
                    Send(mb, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToList())
                Wake(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.activeInHierarchy == was) return;
            if (was) DisableTree(go);
            else Wake(go);
        }

        static void DisableTree(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.onEnabled) Disable(mb, true);
            foreach (Transform child in go.transform.children.ToList())
                DisableTree(child.gameObject);
        }

        // Deactivating the object also ends its coroutines; disabling the behaviour doesn't.
        internal static void Disable(MonoBehaviour mb, bool endCoroutines)
        {
            mb.onEnabled = false;
            if (endCoroutines) coroutines.RemoveAll(co => co.owner == (object)mb);
            Send(mb, "OnDisable");
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !doomed.Contains(obj)) doomed.Add(obj);
        }

        static void DestroyNow(List<Object> list)
        {
            var trees = list.OfType<GameObject>().Where(go => go.alive).SelectMany(Tree).ToList();
            var parts = list.OfType<Component>().Where(c => c.alive).ToList();
            var all = trees.SelectMany(go => go.components).Concat(parts).Distinct().ToList();
            foreach (GameObject go in list.OfType<GameObject>().Where(go => go.alive && go.activeInHierarchy))
                DisableTree(go);
            foreach (MonoBehaviour mb in parts.OfType<MonoBehaviour>().Where(mb => mb.onEnabled))
                Disable(mb, false);
            foreach (MonoBehaviour mb in all.OfType<MonoBehaviour>().Where(mb => mb.awoken))
                Send(mb, "OnDestroy");
            foreach (Component c in all) c.destroyed = true;
            foreach (Component c in parts) c.gameObject.components.Remove(c);
            foreach (GameObject go in trees)
            {
                go.destroyed = true;
                objects.Remove(go);
            }
            foreach (GameObject go in list.OfType<GameObject>())
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            timers.RemoveAll(t => !t.owner.alive);
            coroutines.RemoveAll(co => !co.owner.alive);
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.SelectMany(t => Tree(t.gameObject)));
        }

        // A copy of the object and its children; references inside the copied part point at the copies.
        internal static GameObject Copy(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                    Remap(c, map);
            }
            finally { building = wasBuilding; }
            copy.name = source.name + "(Clone)";
            Wake(copy);
            return copy;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.position = source.transform.position;
            go.transform.rotation = source.transform.rotation;
            go.transform.localScale = source.transform.localScale;
            go.transform.parent = parent;
            foreach (Component c in source.components.Skip(1).Where(c => c.alive))
            {
                // MemberwiseClone leaves the copy's lists and non-Object arrays shared with the
                // original, and only Object arrays get their own copy, in Remap, whereas Unity's
                // Instantiate gives the copy its own serialized lists and arrays.
                var clone = (Component)memberwiseClone.Invoke(c, null);
                if (clone is MonoBehaviour mb)
                {
                    mb.awoken = mb.onEnabled = mb.started = false;
                    // As in Unity, a script's copy keeps its public fields; the others start as in a new one.
                    object fresh = Activator.CreateInstance(mb.GetType());
                    for (Type t = mb.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(mb, f.GetValue(fresh));
                }
                go.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children.ToList())
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(c, copy);
                    else if (f.GetValue(c) is Object[] array)
                    {
                        var mapped = (Object[])array.Clone();
                        for (int i = 0; i < mapped.Length; i++)
                            if (!ReferenceEquals(mapped[i], null) && map.TryGetValue(mapped[i], out Object item)) mapped[i] = item;
                        f.SetValue(c, mapped);
                    }
                }
        }

        // Messages go to the most derived method of that name, whatever its access.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[(type, name)] = found;
            return found;
        }

        internal static void Send(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m != null) Call(mb, () => m.Invoke(mb, null), name);
        }

        // A message that throws is logged as an error and the frame goes on.
        static void Call(MonoBehaviour mb, Action call, string name)
        {
            try { call(); }
            catch (TargetInvocationException e) { LogException(e.InnerException, mb, name); }
        }

        public static void LogException(Exception e, object where, string name)
        {
            // Only the exception's type and message and the receiving method are logged, as an
            // error, whereas Unity logs the exception itself with its stack trace.
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where.GetType().Name + "." + name + ")");
        }

        internal static void Schedule(MonoBehaviour mb, string method, float delay, float repeat)
        {
            timers.Add(new Timer { owner = mb, method = method, due = time + delay, repeat = repeat });
        }

        internal static void Cancel(MonoBehaviour mb, string method)
        {
            timers.RemoveAll(t => t.owner == (object)mb && (method == null || t.method == method));
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.OrderBy(t => t.due).ToList())
            {
                if (!timers.Contains(t) || t.due > time + 1e-6) continue;
                if (t.repeat < 0) timers.Remove(t);
                else t.due += Math.Max(t.repeat, Time.deltaTime);
                MethodInfo m = FindMethod(t.owner.GetType(), t.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                else Call(t.owner, () => m.Invoke(t.owner, null), t.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (!mb.alive || !mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, routine = routine, methodName = name };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, string name)
        {
            coroutines.RemoveAll(co => co.owner == (object)mb && co.methodName == name);
        }

        static void Step(Coroutine co)
        {
            co.lastFrame = frameCount;
            bool more = false;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e, co.owner, co.methodName ?? "coroutine"); }
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            // Only WaitForSeconds delays a coroutine here, and any other yielded value, a
            // Coroutine included, resumes it the next frame, unlike Unity, which waits for a
            // yielded coroutine to finish.
            co.resumeAt = time + (co.routine.Current is WaitForSeconds w ? w.seconds : 0f);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
                if (coroutines.Contains(co) && co.lastFrame < frameCount && time >= co.resumeAt - 1e-6)
                    Step(co);
        }
    }
}
