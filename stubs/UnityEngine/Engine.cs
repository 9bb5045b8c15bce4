// Stand-in for the Unity engine's player loop. Not part of Unity's API: the one place where the
// project's start code, the host and the tests drive the stand-in (register scenes, resources and
// prefabs, step frames, press keys and touch, set the data paths).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        public const float FixedTime = 0.02f;

        private static List<GameObject> objects = new List<GameObject>();
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static List<PendingInvoke> invokes = new List<PendingInvoke>();
        private static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        private static int building;
        private static List<GameObject> built = new List<GameObject>();
        private static string pendingLevel;
        private static double fixedAccumulator;

        /// <summary>Host names that WWW sends to another address ("host" -> "127.0.0.1:port").</summary>
        public static Dictionary<string, string> HostMap = new Dictionary<string, string>();
        public static bool QuitRequested;

        // ---- the start code's calls ----

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        /// <summary>Turns a built object into a template outside the scene: no life cycle, not found, copied by Instantiate.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            root.transform.SetParentRaw(null);
            root.template = true;
            List<GameObject> all = new List<GameObject>();
            GameObject.Collect(root, all, false);
            HashSet<GameObject> templates = new HashSet<GameObject>(all);
            objects.RemoveAll(o => templates.Contains(o));
            return root;
        }

        public static T MakePrefab<T>(T component) where T : Component
        {
            MakePrefab(component.gameObject);
            return component;
        }

        /// <summary>Runs code that builds objects the way a scene loads: all first, then Awake/OnEnable in creation order.</summary>
        public static void Build(Action build)
        {
            BeginBuild();
            try { build(); }
            finally { EndBuild(); }
        }

        public static void LoadFirstScene(string name)
        {
            Application.loadedLevelName = name;
            Build(scenes[name]);
        }

        // ---- the host's and the tests' calls ----

        public static void Step()
        {
            Time.frameCount++;
            Time.unscaled += FrameTime;
            // Every frame advances exactly 1/60 second, however much real time passed, whereas
            // Unity measures the real time between frames. For example, Run(1f) steps 60 frames
            // and, at a time scale of 1, fires 50 FixedUpdates.
            Time.delta = FrameTime * Time.timeScale;
            Time.scaled += Time.delta;
            RunStarts();
            fixedAccumulator += Time.delta;
            while (fixedAccumulator >= FixedTime - 1e-7) {
                fixedAccumulator -= FixedTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics.Step(FixedTime);
                Time.inFixedStep = false;
            }
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (GameObject go in Objects()) {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) {
                    Animation a = c as Animation;
                    if (a != null && a.enabled) a.Advance(Time.delta);
                }
            }
            Broadcast("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            if (pendingLevel != null) {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject go in Objects()) {
                    if (go.transform.parentT == null && !go.keepOnLoad) DestroyNow(go);
                }
                coroutines.RemoveAll(c => c.owner == null);
                Application.loadedLevelName = level;
                Build(scenes[level]);
            }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Press(float x, float y) { Input.Press(new Vector3(x, y, 0f)); }
        public static void Drag(float x, float y) { Input.position = new Vector3(x, y, 0f); }
        public static void Lift() { Input.Lift(); }
        public static void Key(KeyCode key) { Input.keysDown.Add(key); }

        /// <summary>Where the saves live (Application.persistentDataPath); the other paths are kept beside the project.</summary>
        public static void SetPaths(string persistentDataPath, string streamingAssetsPath, string dataPath)
        {
            Application.persistentDataPathValue = persistentDataPath;
            Application.streamingAssetsPathValue = streamingAssetsPath;
            Application.dataPathValue = dataPath;
            PlayerPrefs.Reload();
        }

        /// <summary>Forgets every object and timer, for a fresh start in the same process (tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) {
                if (go.activeInHierarchy) Deactivate(go);
            }
            foreach (GameObject go in objects.ToArray()) {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            pendingLevel = null;
            building = 0;
            built.Clear();
            QuitRequested = false;
            Time.Reset();
            Input.EndFrame();
            Input.Lift();
            Input.EndFrame();
            Random.InitState(0);
            Physics.Reset();
        }

        public static IEnumerable<GameObject> AllObjects() { return Objects(); }

        // ---- what the other stand-in classes use ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (building > 0) built.Add(go);
        }

        internal static GameObject[] Objects()
        {
            objects.RemoveAll(o => o.destroyed);
            return objects.ToArray();
        }

        internal static void BeginBuild() { building++; }

        internal static void EndBuild()
        {
            building--;
            if (building > 0) return;
            GameObject[] made = built.ToArray();
            built.Clear();
            // Awake and OnEnable run object by object in creation order, and on each object in the
            // order of its component list; Unity promises no order between objects.
            foreach (GameObject go in made) {
                if (!go.destroyed && !go.IsTemplate) ActivateObject(go);
            }
        }

        internal static void Activate(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            GameObject.Collect(root, all, true);
            if (building > 0) {
                built.AddRange(all);
                return;
            }
            foreach (GameObject go in all) ActivateObject(go);
        }

        private static void ActivateObject(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) {
                if (!go.activeInHierarchy) return;
                ActivateComponent(c);
            }
        }

        private static void ActivateComponent(Component c)
        {
            if (c.destroyed) return;
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) {
                if (!c.live) { c.live = true; c.Activated(); }
                return;
            }
            if (!b.awakened) {
                b.awakened = true;
                Call(b, "Awake", null, true);
            }
            if (b.enabled && !b.live && !b.destroyed && b.go.activeInHierarchy) {
                b.live = true;
                Call(b, "OnEnable", null, true);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.go.IsTemplate || !c.go.activeInHierarchy) return;
            // While a Build is running, a component added to an active object gets Awake and
            // OnEnable only when the build ends, whereas Unity's AddComponent calls Awake before
            // it returns.
            if (building > 0) built.Add(c.go);
            else ActivateComponent(c);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) DeactivateComponent(c);
            foreach (Coroutine co in coroutines) {
                if (co.owner != null && co.owner.go == go) co.done = true;
            }
            coroutines.RemoveAll(co => co.done);
        }

        private static void DeactivateComponent(Component c)
        {
            if (!c.live) return;
            c.live = false;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null) Call(b, "OnDisable", null, true);
            else c.Deactivated();
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || building > 0 || b.go == null || !b.go.activeInHierarchy || b.go.IsTemplate) return;
            if (b.enabled) ActivateComponent(b);
            else DeactivateComponent(b);
        }

        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (isActive && !wasActive) Activate(go);
            if (wasActive && !isActive) {
                List<GameObject> all = new List<GameObject>();
                GameObject.Collect(go, all, false);
                foreach (GameObject g in all) Deactivate(g);
            }
        }

        private static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            foreach (GameObject go in Objects()) {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.live && b.enabled && !b.destroyed) yield return b;
                }
            }
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour b in LiveBehaviours()) {
                if (b.started) continue;
                b.started = true;
                Call(b, "Start", null, true);
            }
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in LiveBehaviours()) {
                if (b.started && b.live && b.go.activeInHierarchy) Call(b, message, null, true);
            }
        }

        internal static void BroadcastToAll(string message)
        {
            foreach (GameObject go in Objects()) {
                foreach (Component c in go.components.ToArray()) {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && !b.destroyed) Call(b, message, null, true);
                }
            }
        }

        private static MethodInfo Find(Type type, string name, object arg)
        {
            (Type, string, Type) key = (type, name, arg == null ? null : arg.GetType());
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && none == null) none = m;
                    if (ps.Length == 1 && one == null && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) one = m;
                }
            }
            found = arg != null && one != null ? one : (none ?? one);
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a method by name (private too), with the argument where it takes one; an IEnumerator result is started as a coroutine when asked.</summary>
        internal static object Call(MonoBehaviour b, string name, object arg, bool startCoroutine)
        {
            MethodInfo m = Find(b.GetType(), name, arg);
            if (m == null) return null;
            object result = null;
            try {
                result = m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { arg } : null);
            }
            catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
                return null;
            }
            IEnumerator routine = result as IEnumerator;
            // Any message whose method returns IEnumerator becomes a coroutine here, Update and
            // Awake included, whereas Unity runs only some messages, such as Start, as coroutines
            // and reports an error for Update.
            if (routine != null && startCoroutine) return StartCoroutine(b, routine, name);
            return result;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.go.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, name);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            try {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) {
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
                co.done = true;
                return;
            }
            co.Wait(co.routine.Current);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray()) {
                if (co.done) continue;
                if (co.owner == null) { co.done = true; continue; }
                if (co.Ready(endOfFrame)) Advance(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in coroutines) {
                if (ReferenceEquals(co.owner, owner) && (name == null || co.name == name)) co.done = true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float time)
        {
            invokes.Add(new PendingInvoke { owner = owner, name = name, at = Time.scaled + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (name == null || i.name == name));
        }

        private static void RunInvokes()
        {
            foreach (PendingInvoke i in invokes.ToArray()) {
                if (i.owner == null) { invokes.Remove(i); continue; }
                if (i.at > Time.scaled + 1e-6 || !invokes.Contains(i)) continue;
                invokes.Remove(i);
                Call(i.owner, i.name, null, true);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, Time.scaled + delay));
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, double> d in doomed.ToArray()) {
                if (d.Value > Time.scaled + 1e-6) continue;
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null) {
                List<GameObject> all = new List<GameObject>();
                GameObject.Collect(go, all, false);
                foreach (GameObject g in all) {
                    if (g.activeInHierarchy) Deactivate(g);
                }
                foreach (GameObject g in all) {
                    foreach (Component c in g.components.ToArray()) DestroyComponent(c);
                    g.destroyed = true;
                }
                go.transform.SetParentRaw(null);
            }
            else if (comp != null) {
                DeactivateComponent(comp);
                DestroyComponent(comp);
                comp.go.components.Remove(comp);
            }
            else {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.awakened && !b.destroyed) Call(b, "OnDestroy", null, true);
            c.destroyed = true;
            if (b != null) {
                StopCoroutines(b, null);
                CancelInvoke(b, null);
            }
        }

        internal static void LoadLevel(string name)
        {
            if (!scenes.ContainsKey(name)) {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingLevel = name;
        }

        private class PendingInvoke
        {
            public MonoBehaviour owner;
            public string name;
            public double at;
        }
    }
}
