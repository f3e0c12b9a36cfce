// Stand-in for the Unity engine's player loop (UnityEngine): Time, coroutines and their yield
// instructions, AsyncOperation, and EngineLoop (stand-in only), which runs frames at a fixed step:
// Start, Update, coroutines, Invoke timers, tweens, scene loads, delayed Destroy,
// end-of-frame waits. Exceptions thrown by game code in the loop are logged, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double resumeAt;
        internal int yieldFrame;
        internal bool done;
        internal Coroutine() { }
    }

    public class AsyncOperation
    {
        internal Action build;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30f;
        const double Eps = 1e-6;

        internal static readonly List<GameObject> liveObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every exception the loop caught from game code (also logged), cleared by Reset.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Every live GameObject, in creation order.</summary>
        public static IEnumerable<GameObject> AllObjects { get { return liveObjects.ToArray(); } }

        public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Destroys every object (no callbacks) and clears timers, tweens, coroutines and
        /// loads, and resets Time. Registered prefabs and scenes stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in liveObjects.ToArray())
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            liveObjects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
            destroys.Clear(); loads.Clear(); Errors.Clear();
            DG.Tweening.TweenRunner.Clear();
            Time.now = 0; Time.frameCount = 0; Time.timeScale = 1f;
        }

        static void Frame()
        {
            float dt = FrameTime * Time.timeScale;
            Time.now += dt;
            Time.frameCount++;
            int frame = Time.frameCount;

            MonoBehaviour[] snapshot = behaviours.ToArray();
            foreach (MonoBehaviour mb in snapshot)
            {
                if (mb.started || !Alive(mb) || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                CallLife(mb, "Start");
            }
            foreach (MonoBehaviour mb in snapshot)
                if (mb.started && Alive(mb) && mb.gameObject.activeInHierarchy) CallLife(mb, "Update");

            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && !(co.wait is WaitForEndOfFrame) && Ready(co, frame)) Step(co);

            foreach (InvokeTimer it in invokes.ToArray())
            {
                if (!invokes.Contains(it) || Time.now + Eps < it.due) continue;
                invokes.Remove(it);
                if (!Alive(it.owner)) continue;
                Call(it.owner, it.method, it.owner.GetType().Name + "." + it.method.Name);
            }

            DG.Tweening.TweenRunner.Advance(dt, frame);

            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
                if (!op.allowSceneActivation) continue;
                loads.Remove(op);
                try { if (op.build != null) op.build(); } catch (Exception e) { Report(e, "scene build"); }
                op.progress = 1f;
                op.isDone = true;
            }

            foreach (KeyValuePair<Object, double> d in destroys.ToArray())
            {
                if (Time.now + Eps < d.Value) continue;
                destroys.Remove(d);
                Object.DestroyNow(d.Key);
            }

            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.wait is WaitForEndOfFrame && co.yieldFrame <= frame && Runnable(co)) Step(co);
            coroutines.RemoveAll(c => c.done);
        }

        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject != null && !mb.gameObject.destroyed; }

        // ---- lifecycle ----
        internal static void Register(MonoBehaviour mb)
        {
            behaviours.Add(mb);
            // Awake is called here even when the object is inactive; Unity waits to call Awake
            // until the object is first activated.
            CallLife(mb, "Awake");
            if (mb.gameObject.activeInHierarchy && !mb.destroyed) CallLife(mb, "OnEnable");
        }
        internal static void Unregister(MonoBehaviour mb)
        {
            behaviours.Remove(mb);
            invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, mb)) c.done = true;
        }

        internal static void CallLife(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m != null) Call(mb, m, mb.GetType().Name + "." + name);
        }
        static void Call(MonoBehaviour mb, MethodInfo m, string what)
        {
            // The return value is dropped, so a Start declared as an IEnumerator never runs its
            // body here, whereas Unity runs it as a coroutine.
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e, what); }
            catch (Exception e) { Report(e, what); }
        }
        // One line: the exception and the first frame of game code it passed through.
        internal static void Report(Exception e, string what)
        {
            Errors.Add(e);
            string where = string.Empty;
            foreach (string line in (e.StackTrace ?? string.Empty).Split('\n'))
            {
                string l = line.Trim();
                if (l.Length == 0 || l.StartsWith("at UnityEngine.") || l.StartsWith("at DG.Tweening.") || l.StartsWith("at System.")) continue;
                where = " (" + l + ")";
                break;
            }
            Debug.LogError("Exception in " + what + ": " + e.GetType().Name + ": " + e.Message + where);
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            (Type, string) key = (type, name);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        // ---- blank scene and GetComponent helpers ----
        internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }
        internal static bool IsAutoAdded(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && IsEngineType(t) && !t.IsAbstract && !typeof(Transform).IsAssignableFrom(t);
        }
        internal static bool IsBlankable(Type t)
        {
            if (t == typeof(GameObject) || t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Material)) return true;
            return typeof(Component).IsAssignableFrom(t) && IsEngineType(t) && !t.IsAbstract;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }
        static bool Runnable(Coroutine co) { return Alive(co.owner) && co.owner.gameObject.activeInHierarchy; }
        static bool Ready(Coroutine co, int frame)
        {
            if (!Alive(co.owner)) { co.done = true; return false; }
            // A coroutine on an inactive object just waits here and resumes once the object is
            // active again; Unity stops every coroutine of a GameObject when that object is
            // deactivated.
            if (!co.owner.gameObject.activeInHierarchy) return false;
            if (co.wait is WaitForSeconds) return Time.now + Eps >= co.resumeAt;
            if (co.wait is AsyncOperation) return ((AsyncOperation)co.wait).isDone;
            // A yielded Coroutine, like any yield other than WaitForSeconds, AsyncOperation or
            // WaitForEndOfFrame, resumes on the next frame here; Unity waits until a yielded
            // Coroutine has finished.
            return frame > co.yieldFrame;
        }
        static void Step(Coroutine co)
        {
            bool moved;
            try { moved = co.routine.MoveNext(); }
            catch (Exception e) { Report(e, "coroutine of " + co.owner.GetType().Name); co.done = true; return; }
            if (!moved) { co.done = true; return; }
            object y = co.routine.Current;
            co.wait = y;
            co.yieldFrame = Time.frameCount;
            if (y is WaitForSeconds) co.resumeAt = Time.now + ((WaitForSeconds)y).seconds;
        }

        // ---- Invoke ----
        sealed class InvokeTimer { public MonoBehaviour owner; public MethodInfo method; public double due; }

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay)
        {
            MethodInfo m = FindMethod(owner.GetType(), name);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(new InvokeTimer { owner = owner, method = m, due = Time.now + Math.Max(0f, delay) });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && i.method.Name == name);
        }

        internal static void DestroyLater(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + delay)); }
    }
}
