// Stand-in for the engine's player loop, and the host's side of it (not engine API; for example/
// and tests/ only). The host registers level builders, loads a level, steps frames of 1/30 s,
// taps the screen, holds the stick's axes, presses buttons and quits. Each frame: Start for new
// scripts, Update, due Invokes and coroutines, physics, LateUpdate, end-of-frame destroys and the
// level load. Scripts get their messages by reflection on their own method names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame lasts this fixed 1/30 s of scaled time, where Unity's deltaTime follows the
        /// real time each frame took.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        class Invocation { public MonoBehaviour script; public string method; public double due; }
        class Routine { public MonoBehaviour script; public IEnumerator body; public string method; public object wait; public double due; public int frame; }

        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<Routine> s_Routines = new List<Routine>();
        static readonly List<Object> s_Doomed = new List<Object>();
        static readonly HashSet<(int, int)> s_Touching = new HashSet<(int, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static bool s_Building;
        static string s_LevelToLoad;
        static AsyncOperation s_LoadOperation;
        static double s_Time;
        static int s_Frame;
        static Vector2? s_Tap;

        // Where the engine's log lines go; Lines keeps them too, and Errors the exceptions that
        // scripts threw (each also logged).
        public static Action<string> Output = Console.WriteLine;
        public static readonly List<string> Lines = new List<string>();
        public static readonly List<Exception> Errors = new List<Exception>();

        // The place of the touch the on-screen stick holds while an axis is held.
        static readonly Vector2 s_Stick = new Vector2(150, 150);

        public static IDictionary<string, int> Prefs => PlayerPrefs.values;

        internal static void Write(string line)
        {
            Lines.Add(line);
            Output?.Invoke(line);
        }

        internal static IEnumerable<GameObject> SceneObjects() => s_Objects.Where(g => !g.destroyed).ToList();

        public static IEnumerable<GameObject> Objects => SceneObjects();

        public static void RegisterLevel(string name, Action build) => s_Builders[name] = build;

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        // Takes an object and its children out of the scene, as a prefab: it gets no calls and is
        // not found, and Instantiate copies it into the scene.
        public static void MakeAsset(GameObject asset)
        {
            asset.inScene = false;
            s_Objects.Remove(asset);
            foreach (Transform child in asset.transform.children) MakeAsset(child.gameObject);
        }

        public static void Tap(float x, float y)
        {
            s_Tap = new Vector2(x, y);
            Step(1);
        }

        public static void HoldAxis(string name, float value)
        {
            if (value == 0) Input.axes.Remove(name);
            else Input.axes[name] = value;
        }

        public static void Press(string button)
        {
            Input.buttonsDown.Add(button);
            Step(1);
        }

        public static void Quit()
        {
            foreach (MonoBehaviour script in Scripts()) Call(script, "OnApplicationQuit", null);
        }

        // Puts the engine and the plug-in stand-ins back as they are when the program starts;
        // the registered levels stay.
        public static void Reset()
        {
            foreach (GameObject g in s_Objects) g.destroyed = true;
            s_Objects.Clear();
            s_Invokes.Clear();
            s_Routines.Clear();
            s_Doomed.Clear();
            s_Touching.Clear();
            s_LevelToLoad = null;
            s_Time = 0;
            s_Frame = 0;
            s_Tap = null;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            SetScreen(1280, 800);
            Input.axes.Clear();
            Input.buttonsDown.Clear();
            PlayerPrefs.values.Clear();
            AudioListener.volume = 1;
            Application.loadedLevelName = "";
            Lines.Clear();
            Errors.Clear();
            iTweenPath.paths.Clear();
            GoogleIAB.Reset();
            NativeAlertListener.Reset();
            DaldaLorAdsManager.Reset();
        }

        // Loads a level at once: the scene goes, the builder makes the new one, then each active
        // object wakes in creation order.
        public static void LoadLevel(string name)
        {
            if (!s_Builders.TryGetValue(name, out Action build))
            {
                Write("Error: level '" + name + "' is not registered");
                return;
            }
            foreach (GameObject g in s_Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            s_Objects.Clear();
            s_Invokes.Clear();
            s_Routines.Clear();
            s_Touching.Clear();
            Application.loadedLevelName = name;
            s_Building = true;
            try { build(); }
            finally { s_Building = false; }
            foreach (GameObject g in s_Objects.ToList())
                foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().ToList())
                    if (!script.awoken && g.activeInHierarchy) Wake(script);
        }

        internal static void RequestLoad(string name, AsyncOperation operation)
        {
            s_LevelToLoad = name;
            s_LoadOperation = operation;
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            s_Frame++;
            Input.touchList.Clear();
            if (s_Tap.HasValue) Input.touchList.Add(new Touch { phase = TouchPhase.Began, position = s_Tap.Value });
            if (Input.axes.Count > 0) Input.touchList.Add(new Touch { phase = TouchPhase.Stationary, position = s_Stick });
            Input.mouseDown = s_Tap.HasValue;
            if (s_Tap.HasValue) Input.mousePosition = s_Tap.Value;

            Time.deltaTime = FrameTime * Time.timeScale;
            s_Time += Time.deltaTime;
            Time.time = (float)s_Time;

            foreach (MonoBehaviour script in Scripts())
                if (!script.started && Runs(script))
                {
                    script.started = true;
                    Call(script, "Start", null);
                }
            foreach (MonoBehaviour script in Scripts())
                if (script.started && Runs(script)) Call(script, "Update", null);

            RunInvokes();
            RunRoutines();
            // Physics runs once a frame, after Update, invokes and coroutines, and no script gets
            // FixedUpdate; Unity steps physics at a fixed rate before Update.
            Physics();
            foreach (MonoBehaviour script in Scripts())
                if (script.started && Runs(script)) Call(script, "LateUpdate", null);

            foreach (Object doomed in s_Doomed.ToList()) DestroyNow(doomed);
            s_Doomed.Clear();
            if (s_LevelToLoad != null)
            {
                string name = s_LevelToLoad;
                AsyncOperation operation = s_LoadOperation;
                s_LevelToLoad = null;
                LoadLevel(name);
                // An asynchronous load is done at the end of the frame that asked for it, so its
                // progress goes straight from 0 to 1; Unity loads over several frames.
                if (operation != null) operation.isDone = true;
            }
            s_Tap = null;
            Input.mouseDown = false;
            Input.buttonsDown.Clear();
        }

        static List<MonoBehaviour> Scripts() =>
            s_Objects.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Runs(MonoBehaviour script) => !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;

        // Calls a script's method by name, private ones too; what it throws is logged and kept.
        internal static object Call(MonoBehaviour script, string method, object value)
        {
            Type type = script.GetType();
            if (!s_Methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
                s_Methods[(type, method)] = info;
            }
            if (info == null) return null;
            try
            {
                return info.Invoke(script, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Write("Exception in " + type.Name + "." + method + ": " + e.InnerException);
                return null;
            }
        }

        internal static void Register(GameObject g) => s_Objects.Add(g);

        internal static Component Attach(GameObject g, Component c)
        {
            c.go = g;
            g.components.Add(c);
            if (c is MonoBehaviour script && !s_Building && g.inScene && g.activeInHierarchy) Wake(script);
            return c;
        }

        static void Wake(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake", null);
            }
            if (script.enabled && !script.destroyed && script.gameObject.activeInHierarchy) Call(script, "OnEnable", null);
        }

        // Awake (once) and OnEnable for each script of an object and its active children.
        static void Wake(GameObject g)
        {
            foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().ToList())
                if (g.activeInHierarchy) Wake(script);
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) Wake(child.gameObject);
        }

        static void Sleep(GameObject g)
        {
            foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (script.enabled && script.awoken) Call(script, "OnDisable", null);
                s_Routines.RemoveAll(r => r.script == script);
            }
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.activeFlag) Sleep(child.gameObject);
        }

        internal static void ActiveChanged(GameObject g, bool wasActive)
        {
            if (s_Building || !g.inScene || wasActive == g.activeInHierarchy) return;
            if (wasActive) Sleep(g);
            else Wake(g);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour script) || s_Building || !script.awoken || !script.gameObject.activeInHierarchy) return;
            Call(script, script.enabled ? "OnEnable" : "OnDisable", null);
        }

        internal static void AddInvoke(MonoBehaviour script, string method, float time) =>
            s_Invokes.Add(new Invocation { script = script, method = method, due = s_Time + time });

        internal static void CancelInvoke(MonoBehaviour script, string method) =>
            s_Invokes.RemoveAll(i => i.script == script && i.method == method);

        static void RunInvokes()
        {
            foreach (Invocation due in s_Invokes.Where(i => i.due <= s_Time + 1e-6).OrderBy(i => i.due).ToList())
            {
                if (!s_Invokes.Remove(due) || due.script.destroyed) continue;
                Call(due.script, due.method, null);
            }
        }

        internal static void StartCoroutine(MonoBehaviour script, IEnumerator body, string method)
        {
            if (body == null) return;
            Routine routine = new Routine { script = script, body = body, method = method };
            if (Advance(routine)) s_Routines.Add(routine);
        }

        internal static void StopCoroutines(MonoBehaviour script, string method) =>
            s_Routines.RemoveAll(r => r.script == script && r.method == method);

        // Runs a coroutine to its next yield; false once it has ended.
        static bool Advance(Routine routine)
        {
            bool more;
            try { more = routine.body.MoveNext(); }
            catch (Exception e)
            {
                Errors.Add(e);
                Write("Exception in coroutine of " + routine.script.GetType().Name + ": " + e);
                return false;
            }
            if (!more) return false;
            routine.wait = routine.body.Current;
            routine.frame = s_Frame;
            if (routine.wait is WaitForSeconds w) routine.due = s_Time + w.seconds;
            return true;
        }

        static void RunRoutines()
        {
            foreach (Routine routine in s_Routines.ToList())
            {
                if (!s_Routines.Contains(routine)) continue;
                // Any other yielded value, null or a nested IEnumerator alike, only waits one
                // frame; Unity runs a yielded IEnumerator as a nested coroutine and resumes after
                // it ends.
                bool ready = routine.wait is WaitForSeconds ? routine.due <= s_Time + 1e-6
                    : routine.wait is AsyncOperation op ? op.isDone
                    : routine.frame < s_Frame;
                if (!ready) continue;
                if (!Advance(routine)) s_Routines.Remove(routine);
            }
        }

        internal static void Destroy(Object obj, bool now)
        {
            if (obj == null) return;
            if (now) DestroyNow(obj);
            else if (!s_Doomed.Contains(obj)) s_Doomed.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            // No script gets OnDestroy here, whether destroyed directly or when LoadLevel clears
            // the scene; Unity sends OnDestroy to each destroyed script.
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) Sleep(g);
                g.transform.parent?.children.Remove(g.transform);
                DestroyTree(g);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour script && script.enabled && script.awoken && c.gameObject.activeInHierarchy)
                    Call(script, "OnDisable", null);
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
            s_Invokes.RemoveAll(i => i.script.destroyed);
            s_Routines.RemoveAll(r => r.script.destroyed);
        }

        static void DestroyTree(GameObject g)
        {
            foreach (Transform child in g.transform.children) DestroyTree(child.gameObject);
            foreach (Component c in g.components) c.destroyed = true;
            g.destroyed = true;
            s_Objects.Remove(g);
        }

        // Copies an object tree into the scene: names, tags, active state, local poses and every
        // component by a memberwise copy, with references into the copied tree pointed at the
        // copies.
        internal static GameObject Clone(GameObject original)
        {
            // Unlike Unity's Instantiate, which copies only serialized fields and gives each copy
            // its own arrays and lists, this memberwise copy also carries private and
            // non-serialized fields, and it shares a list or array with the original unless that
            // array holds references into the copied tree.
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, copies);
            foreach (Component c in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(c);
                        if (value is Object o && copies.TryGetValue(o, out Object mapped)) field.SetValue(c, mapped);
                        else if (value is Object[] array && array.Any(e => e != null && copies.ContainsKey(e)))
                        {
                            Array fresh = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                            for (int i = 0; i < array.Length; i++)
                                fresh.SetValue(array[i] != null && copies.TryGetValue(array[i], out Object m) ? m : array[i], i);
                            field.SetValue(c, fresh);
                        }
                    }
            if (copy.activeInHierarchy) Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeFlag = source.activeFlag };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component cc = (Component)c.ShallowCopy();
                cc.id = Object.NewId();
                cc.go = copy;
                if (cc is MonoBehaviour script) script.awoken = script.started = false;
                copy.components.Add(cc);
                copies[c] = cc;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        // Plain physics: bodies move by their velocity, damped by drag, and gravity pulls them to
        // the ground at y = 0. Enabled sphere colliders on active objects, at least one of each
        // pair under a Rigidbody (not the same one), that start to overlap get OnTriggerEnter
        // (either a trigger) or OnCollisionEnter, and OnCollisionStay while they overlap; a pair
        // that is no trigger touches only with a body that is not kinematic.
        static void Physics()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody body in SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(b => b != null && !b.isKinematic))
            {
                if (body.useGravity) body.velocity += Vector3.up * (-9.81f * dt);
                body.velocity *= Math.Max(0, 1 - body.drag * dt);
                Vector3 p = body.transform.position + body.velocity * dt;
                if (body.useGravity && p.y < 0)
                {
                    p.y = 0;
                    body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                }
                body.transform.position = p;
            }

            List<Collider> colliders = SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
            HashSet<(int, int)> touching = new HashSet<(int, int)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    // Overlapping colliders are only reported: neither body is pushed apart or
                    // stopped, where Unity resolves the contact of colliders that are not
                    // triggers.
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    (int, int) key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    touching.Add(key);
                    if (!s_Touching.Contains(key)) Contact(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger);
                    else if (!trigger) Contact(a, b, "OnCollisionStay", false);
                }
            // A pair that stops overlapping just drops out of the set; there is no OnTriggerStay,
            // OnTriggerExit or OnCollisionExit, which Unity sends.
            s_Touching.Clear();
            s_Touching.UnionWith(touching);
        }

        static void Contact(Collider a, Collider b, string message, bool trigger)
        {
            Send(a, message, trigger ? (object)b : new Collision { collider = b });
            Send(b, message, trigger ? (object)a : new Collision { collider = a });
        }

        // To the collider's object, and to its body's object where that differs.
        static void Send(Collider collider, string message, object other)
        {
            if (collider.destroyed) return;
            collider.gameObject.SendMessage(message, other);
            Rigidbody body = collider.attachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject) body.gameObject.SendMessage(message, other);
        }
    }
}
