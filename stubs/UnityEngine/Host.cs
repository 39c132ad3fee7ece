// Stand-in for the Unity engine: the Host (frame loop, message calls, coroutines, Invoke, Destroy, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s here, unlike Unity's measured deltaTime. For example,
        /// Run(0.5f) steps Math.Round(0.5 / (1/60)) = 30 frames.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
        }

        private sealed class PendingDestroy
        {
            public Object target;
            public double due;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
        private static string pendingScene;

        internal static string activeSceneName = "";
        internal static int activeSceneIndex = -1;

        static Host()
        {
            // A Unity player keeps the system culture. Here, number formatting and parsing on
            // every thread become culture-invariant as soon as Host is first used.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public static TextWriter Out { get; set; } = Console.Out;
        public static bool QuitRequested { get; set; }

        public static IEnumerable<GameObject> AllObjects
        {
            get { return objects.FindAll(go => !go.destroyed); }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void LoadFirstScene(string name)
        {
            pendingScene = null;
            LoadNow(name);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            Time.HostAdvance(FrameTime);
            Input.HostBeginFrame();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && mb.awoken && Runnable(mb))
                {
                    mb.started = true;
                    IEnumerator routine = Send(mb, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        StartCoroutine(mb, routine);
                    }
                }
            }
            Physics.HostMouseEvents();
            Physics2D.HostSimulate(Time.deltaTime);
            // Only Update and LateUpdate are sent; unlike Unity, FixedUpdate is never called.
            // Physics is handed this frame's deltaTime instead of Unity's fixed timestep.
            RunMessage("Update");
            ResumeCoroutines(false);
            RunInvokes();
            Animator.HostTick();
            RunMessage("LateUpdate");
            ResumeCoroutines(true);
            RunDestroys();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        // ---- objects and lifecycle ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void RegisterComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.owner.activeInHierarchy)
            {
                Wake(c);
            }
        }

        private static bool Runnable(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.owner.activeInHierarchy;
        }

        private static void Wake(Component c)
        {
            if (c.destroyed || c.destroying)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.enableCalled && !c.destroyed && c.owner.activeInHierarchy)
            {
                c.enableCalled = true;
                Send(c, "OnEnable");
            }
        }

        private static void Sleep(Component c)
        {
            if (c.enableCalled)
            {
                c.enableCalled = false;
                Send(c, "OnDisable");
            }
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, co => true);
            }
        }

        private static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(go, list);
            return list;
        }

        private static void AddSubtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children)
            {
                AddSubtree(child.gameObject, list);
            }
        }

        // Called after an object's active flag or parent changed: wakes what became active, sleeps what became inactive.
        internal static void HierarchyChanged(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                if (g.destroyed)
                {
                    continue;
                }
                bool active = g.activeInHierarchy;
                foreach (Component c in g.components.ToArray())
                {
                    if (g.activeInHierarchy != active)
                    {
                        break;
                    }
                    if (active)
                    {
                        Wake(c);
                    }
                    else
                    {
                        Sleep(c);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || b.destroyed || b.owner == null || !b.owner.activeInHierarchy)
            {
                return;
            }
            if (b.enabled && !b.enableCalled)
            {
                b.enableCalled = true;
                Send(b, "OnEnable");
            }
            else if (!b.enabled && b.enableCalled)
            {
                b.enableCalled = false;
                Send(b, "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            destroys.Add(new PendingDestroy { target = obj, due = Time.timeD + t });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed || obj.destroying)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Out.WriteLine("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                c.destroying = true;
                Sleep(c);
                if (c.awoken)
                {
                    Send(c, "OnDestroy");
                }
                Forget(c);
                c.owner.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> all = Subtree(go);
            foreach (GameObject g in all)
            {
                g.destroying = true;
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    c.destroying = true;
                    Sleep(c);
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c.awoken)
                    {
                        Send(c, "OnDestroy");
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    Forget(c);
                }
                g.destroyed = true;
                objects.Remove(g);
            }
            go.transform.Unlink();
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                StopCoroutines(mb, co => true);
                invokes.RemoveAll(e => e.target == mb);
            }
        }

        private static void RunDestroys()
        {
            foreach (PendingDestroy p in destroys.ToArray())
            {
                if (p.due <= Time.timeD + 1e-9)
                {
                    destroys.Remove(p);
                    DestroyNow(p.target);
                }
            }
        }

        // ---- messages ----

        private static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && Runnable(mb))
                {
                    Send(mb, message);
                }
            }
        }

        // The most derived method of that name (any access level) taking no argument, or one when withArg.
        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            (Type, string, bool) key = (type, name, withArg);
            if (methodCache.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
            {
                MethodInfo none = null;
                MethodInfo one = null;
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int n = m.GetParameters().Length;
                    if (n == 0 && none == null)
                    {
                        none = m;
                    }
                    else if (n == 1 && one == null)
                    {
                        one = m;
                    }
                }
                found = withArg ? one ?? none : none ?? one;
            }
            methodCache[key] = found;
            return found;
        }

        // Calls a message method by name; an exception from it is printed as the engine does and swallowed.
        internal static object CallMethod(object target, string name, object arg, bool withArg)
        {
            MethodInfo m = FindMethod(target.GetType(), name, withArg);
            if (m == null)
            {
                return null;
            }
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                args = new[] { ConvertArg(arg, ps[0].ParameterType) };
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
                return null;
            }
        }

        private static object ConvertArg(object arg, Type type)
        {
            if (arg == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(arg))
            {
                return arg;
            }
            try
            {
                return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }

        internal static object Send(object target, string message)
        {
            return CallMethod(target, message, null, false);
        }

        internal static void Report(Exception e)
        {
            // Only the exception's type name and message are printed. Unity's log also carries the
            // stack trace.
            Out.WriteLine(e.GetType().Name + ": " + e.Message);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Out.WriteLine("Coroutine couldn't be started because the routine is null");
                return null;
            }
            if (owner.destroyed || !owner.owner.activeInHierarchy)
            {
                Out.WriteLine("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == owner && which(c))
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
            }
        }

        // Runs the coroutine until its next wait.
        private static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    Finish(c);
                    return;
                }
                if (c.done)
                {
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                c.waitFrame = Time.frameCount;
                c.waitOn = y;
                if (y is WaitForSeconds w)
                {
                    c.waitUntil = Time.timeD + w.seconds;
                    return;
                }
                if (y is CustomYieldInstruction custom)
                {
                    if (Waiting(c, custom))
                    {
                        return;
                    }
                    continue;
                }
                if (y is Coroutine inner)
                {
                    if (inner.done)
                    {
                        continue;
                    }
                    inner.waiters.Add(c);
                    return;
                }
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (!(y is WaitForEndOfFrame))
                {
                    c.waitOn = null;
                }
                return;
            }
        }

        private static bool Waiting(Coroutine c, CustomYieldInstruction custom)
        {
            try
            {
                return custom.keepWaiting;
            }
            catch (Exception e)
            {
                Report(e);
                Finish(c);
                return true;
            }
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
            foreach (Coroutine w in c.waiters.ToArray())
            {
                if (!w.done && w.waitOn == c)
                {
                    Advance(w);
                }
            }
            c.waiters.Clear();
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                object w = c.waitOn;
                bool ready;
                if (endOfFrame)
                {
                    ready = w is WaitForEndOfFrame;
                }
                else if (w == null)
                {
                    ready = Time.frameCount > c.waitFrame;
                }
                else if (w is WaitForSeconds)
                {
                    ready = Time.frameCount > c.waitFrame && Time.timeD >= c.waitUntil - 1e-9;
                }
                else if (w is CustomYieldInstruction custom)
                {
                    ready = !Waiting(c, custom) && !c.done;
                }
                else if (w is Coroutine inner)
                {
                    ready = inner.done;
                }
                else
                {
                    ready = false;
                }
                if (ready)
                {
                    Advance(c);
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, due = Time.timeD + time, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(e => e.target == target && (method == null || e.method == method));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.due > Time.timeD + 1e-9 || !invokes.Contains(e) || e.target.destroyed)
                {
                    continue;
                }
                if (e.rate > 0f)
                {
                    e.due += e.rate;
                }
                else
                {
                    invokes.Remove(e);
                }
                if (FindMethod(e.target.GetType(), e.method, false) == null)
                {
                    Out.WriteLine("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                Send(e.target, e.method);
            }
        }

        // ---- scenes ----

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => s.Key == name);
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < scenes.Count ? scenes[index].Key : null;
        }

        internal static void RequestLoad(string name)
        {
            if (name == null || SceneIndex(name) < 0)
            {
                Out.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = name;
        }

        private static void LoadNow(string name)
        {
            int index = SceneIndex(name);
            if (index < 0)
            {
                throw new ArgumentException("No scene registered under the name " + name);
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad)
                {
                    DestroyGameObject(go);
                }
            }
            destroys.RemoveAll(p => p.target.destroyed);
            activeSceneName = name;
            activeSceneIndex = index;
            scenes[index].Value();
            // This line is the stub's own output, which Unity does not print. The scene is built
            // by the registered Action rather than loaded from a scene file.
            Out.WriteLine("scene " + name);
        }
    }
}
