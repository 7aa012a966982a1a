// Stand-in of the Unity engine: the player loop that the host drives (scenes, frames, messages,
// invokes and coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>Scene name to the action that builds that scene's objects.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool Running { get; internal set; } = true;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Every live object of the scene, active or not.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<Renderer, bool> visible = new Dictionary<Renderer, bool>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneToLoad;
        internal static AsyncOperation asyncLoad;
        static bool firstFrame = true;
        static int frameCount;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        /// <summary>An empty world, clock and input.</summary>
        public static void Reset()
        {
            Unload();
            sceneToLoad = null;
            asyncLoad = null;
            firstFrame = true;
            Running = true;
            Time.time = Time.deltaTime = 0;
            Input.Reset();
            Screen.orientation = ScreenOrientation.Portrait;
        }

        /// <summary>Destroys the current scene's objects and builds the named scene.</summary>
        public static void LoadScene(string name)
        {
            Unload();
            Application.loadedLevelName = name;
            Scenes[name]();
        }

        static void Unload()
        {
            foreach (GameObject o in objects.ToList()) o.Destroy();
            invokes.Clear();
            coroutines.Clear();
            visible.Clear();
        }

        /// <summary>Runs one frame of the given length, in the engine's order of messages.</summary>
        public static void Frame(float deltaTime)
        {
            if (!Running) return;
            if (asyncLoad != null && asyncLoad.progress >= 1)
            {
                asyncLoad.isDone = true;
                asyncLoad = null;
                LoadScene(Application.loadedLevelName);
            }
            Time.deltaTime = deltaTime;
            if (!firstFrame) Time.time += deltaTime;
            firstFrame = false;
            frameCount++;

            // No OnEnable is ever sent here, unlike Unity, which calls it after Awake and each
            // time a behaviour is enabled again.
            foreach (MonoBehaviour b in Live(false).Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in Live(true).Where(b => !b.started))
            {
                if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                IEnumerator routine = Call(b, "Start") as IEnumerator;
                if (routine != null) StartCoroutine(b, routine);
            }
            foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToList())
            {
                Rigidbody body = o.GetComponent<Rigidbody>();
                // Bodies only drift by their velocity, with no gravity or collisions, unlike
                // Unity's rigid bodies, which fall under gravity by default.
                if (body != null) o.transform.position += body.velocity * deltaTime;
            }
            // FixedUpdate runs once per frame whatever deltaTime is; Unity runs it at its fixed
            // timestep, zero or more times a frame.
            Message("FixedUpdate");
            Message("Update");
            RunInvokes();
            RunCoroutines();
            foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToList())
            {
                foreach (Animation a in o.components.OfType<Animation>().Where(a => a.enabled)) a.Advance(deltaTime);
                foreach (ParticleEmitter e in o.components.OfType<ParticleEmitter>()) e.Advance(deltaTime);
            }
            Message("LateUpdate");
            foreach (Renderer r in objects.SelectMany(o => o.components.OfType<Renderer>()).ToList())
            {
                bool now = r.isVisible, before;
                // A renderer seen for the first time gets no message, as there is no earlier state
                // to compare; Unity would send OnBecameVisible when it first renders.
                if (visible.TryGetValue(r, out before) && before != now)
                    Send(r.gameObject, now ? "OnBecameVisible" : "OnBecameInvisible", null);
                visible[r] = now;
            }
            GUI.drawn.Clear();
            Message("OnGUI");
            Input.EndFrame();
            if (asyncLoad != null) asyncLoad.progress = Math.Min(1, asyncLoad.progress + 0.5f);
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        static List<MonoBehaviour> Live(bool enabledOnly)
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => !enabledOnly || b.enabled).ToList();
        }

        static void Message(string name)
        {
            foreach (MonoBehaviour b in Live(true))
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, name);
        }

        static MethodInfo Find(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message on one behaviour; an exception is logged and the frame goes on.</summary>
        static object Call(MonoBehaviour b, string name, object value = null)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool Send(GameObject target, string name, object value)
        {
            bool received = false;
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (Find(b.GetType(), name) == null) continue;
                received = true;
                Call(b, name, value);
            }
            return received;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                if (i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
                if (c.owner.gameObject.activeInHierarchy && c.stepFrame != frameCount && (c.waiting == null || c.waiting())) Step(c);
        }

        static void Step(Coroutine c)
        {
            bool more;
            c.stepFrame = frameCount;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            object current = c.routine.Current;
            WaitForSeconds wait = current as WaitForSeconds;
            WWW www = current as WWW;
            AsyncOperation load = current as AsyncOperation;
            // Any other yielded value, a nested Coroutine included, resumes on the next frame;
            // Unity would wait for a yielded coroutine to finish.
            if (wait != null) { float due = Time.time + wait.seconds; c.waiting = () => Time.time >= due; }
            else if (www != null) c.waiting = () => www.isDone;
            else if (load != null) c.waiting = () => load.isDone;
            else c.waiting = null;
        }
    }
}
