// Stand-in for the Unity engine: the host's side of it. Engine.Step() runs one 0.02 s frame in
// Unity's order; Engine.Reset() empties the scene. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly HashSet<Object> doomed = new HashSet<Object>();
        internal static string levelToLoad;
        static long frame;
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
        }

        internal static double Now { get { return frame * (double)FrameTime; } }

        /// <summary>One frame: Awake and Main, Start, FixedUpdate, physics, Update, invokes, coroutines, LateUpdate, OnGUI.</summary>
        public static void Step()
        {
            Time.time = (float)Now;
            Time.deltaTime = FrameTime;
            Input.BeginFrame();
            // Awake and Main wait for the next Step after an object is made or activated, unlike
            // Unity, which calls Awake as soon as an active object is created.
            foreach (MonoBehaviour b in Live(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake", null);
                Call(b, "Main", null);
            }
            foreach (MonoBehaviour b in Live(b => b.awoken && !b.started && b.enabled))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            // A frame always lasts FrameTime, so FixedUpdate runs exactly once per frame, where
            // Unity may run it zero or more times.
            Each("FixedUpdate");
            Physics.Step();
            Each("Update");
            foreach (Invocation i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.due > Now + 1e-6) continue;
                if (i.rate < 0) invokes.Remove(i);
                else i.due = Math.Max(i.due + i.rate, Now + 1e-6);
                Call(i.owner, i.method, null);
            }
            foreach (Coroutine r in routines.ToList())
                if (!r.done && r.yieldedAt < frame && r.until <= Now + 1e-6 && (r.waitFor == null || r.waitFor.done))
                    Advance(r);
            routines.RemoveAll(r => r.done);
            Each("LateUpdate");
            GUI.BeginFrame();
            Each("OnGUI");
            GUI.EndFrame();
            foreach (Object o in doomed.ToList()) Remove(o);
            doomed.Clear();
            frame++;
            if (levelToLoad != null)
            {
                string level = levelToLoad;
                Clear();
                Application.RaiseLevelRequested(level);
            }
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Step();
        }

        /// <summary>Empties the scene and sets time, input, GUI and the host's settings back.</summary>
        public static void Reset()
        {
            Clear();
            frame = 0;
            Time.time = 0;
            Input.Reset();
            GUI.Reset();
            Application.Reset();
            Random.seed = 0;
        }

        static void Clear()
        {
            // Objects are dropped without OnDisable or OnDestroy calls, unlike Unity, which sends
            // both when a scene unloads.
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            Physics.contacts.Clear();
            levelToLoad = null;
        }

        static IEnumerable<MonoBehaviour> Live(Func<MonoBehaviour, bool> which)
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(which).ToList();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Live(b => b.started && b.enabled))
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, message, null);
        }

        static MethodInfo[] Find(Type type, string name)
        {
            MethodInfo[] found;
            if (methods.TryGetValue((type, name), out found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && list.All(k => k.GetBaseDefinition() != m.GetBaseDefinition())));
            return methods[(type, name)] = list.ToArray();
        }

        /// <summary>Calls a message on one behaviour; a method that returns IEnumerator starts as a coroutine.</summary>
        internal static void Call(MonoBehaviour b, string name, object value)
        {
            MethodInfo[] found = Find(b.GetType(), name);
            if (found.Length == 0) return;
            MethodInfo m = found.FirstOrDefault(k => k.GetParameters().Length == (value == null ? 0 : 1)) ?? found[0];
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                object result = m.Invoke(b, args);
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Log(b, name, e.InnerException);
            }
        }

        static void Log(MonoBehaviour b, string name, Exception e)
        {
            Console.Error.WriteLine(b.GetType().Name + "." + name + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator body)
        {
            var r = new Coroutine { owner = b, body = body };
            // On an inactive object the coroutine is returned without running and without an
            // error, whereas Unity logs an error.
            if (!b.gameObject.activeInHierarchy) return r;
            Advance(r);
            if (!r.done) routines.Add(r);
            return r;
        }

        static void Advance(Coroutine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    r.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Log(r.owner, "coroutine", e);
                r.done = true;
                return;
            }
            r.yieldedAt = frame;
            r.until = r.body.Current is WaitForSeconds w ? Now + w.seconds : 0;
            r.waitFor = r.body.Current as Coroutine;
        }

        internal static void StopRoutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine r in routines.Where(r => which(r))) r.done = true;
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = b, method = method, due = Now + time, rate = rate });
        }

        /// <summary>Copies an object with its components and children for Instantiate.</summary>
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform))) copy.Attach(c.Copy());
            foreach (Transform child in source.transform.children.ToList()) Clone(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>
        /// Destroyed objects get no OnDestroy message here, though Unity sends one.
        /// </summary>
        static void Remove(Object o)
        {
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
                g.transform.parent = null;
                objects.Remove(g);
                foreach (Component c in g.components) Forget(c);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            o.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            StopRoutines(r => r.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }
    }
}
