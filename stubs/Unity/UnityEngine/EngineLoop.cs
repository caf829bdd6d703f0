// Part of the Unity engine stand-in (not Unity API): the frame loop that the player and the tests drive.
// Step() runs one frame: pending loads finish, Start for new behaviours, FixedUpdate, Update, Invoke calls,
// coroutines, LateUpdate, OnGUI, end-of-frame coroutines, then the deferred Destroy calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class EngineLoop
    {
        sealed class InvokeCall
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
        }

        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
        internal static readonly List<AsyncOperation> s_AsyncOperations = new List<AsyncOperation>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Task> s_Pending = new List<Task>();
        internal static int s_CreatingAssets;
        static float s_FixedTime;

        // Game seconds a frame lasts (before Time.timeScale).
        public static float FrameSeconds { get; set; } = 1f / 30f;

        // The scenes of the build settings, by build index (names or "Assets/.../Name.unity" paths), for SceneManager.
        public static readonly List<string> BuildScenes = new List<string>();

        // Set by Application.Quit; Run returns.
        public static bool QuitRequested { get; internal set; }

        // Requests in flight (WWW; plug-ins may add theirs): while any is pending, a frame waits for one up to
        // FrameSeconds of real time, so that frame counts stand for time on the network too.
        internal static void TrackPending(Task task) { s_Pending.Add(task); }

        public static void Step()
        {
            s_Pending.RemoveAll(t => t.IsCompleted);
            if (s_Pending.Count > 0) Task.WaitAny(s_Pending.ToArray(), (int)(FrameSeconds * 1000));
            // Game time advances by exactly FrameSeconds (times Time.timeScale) each frame,
            // however long the frame really took, whereas Unity's deltaTime follows real elapsed
            // time; at the default 1/30 s, 30 Steps always make Time.time one second.
            var dt = FrameSeconds;
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            // Each AsyncOperation queued before this Step is removed and gets its Complete call
            // here, one frame after it was queued; in Unity an asynchronous load can take several
            // frames.
            foreach (var op in s_AsyncOperations.ToArray())
            {
                s_AsyncOperations.Remove(op);
                try { op.Complete(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            RunStarts();
            while (s_FixedTime + Time.fixedDeltaTime <= Time.time)
            {
                s_FixedTime += Time.fixedDeltaTime;
                Send("FixedUpdate");
            }
            Send("Update");
            RunInvokes();
            RunCoroutines(false);
            Send("LateUpdate");
            // OnGUI is sent once per frame, with no GUI event behind it; Unity calls it at least
            // twice a frame, for layout and repaint, and again for each input event.
            Send("OnGUI");
            RunCoroutines(true);
            foreach (var d in s_Destroys.ToArray())
                if (d.Value <= Time.time) { s_Destroys.Remove(d); DestroyNow(d.Key); }
            Input.EndFrame();
        }

        public static void RunFrames(int n)
        {
            for (var i = 0; i < n; i++) Step();
        }

        // Steps until condition holds (checked before each frame); false if maxFrames pass first.
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (var i = 0; !condition(); i++)
            {
                if (i >= maxFrames || QuitRequested) return false;
                Step();
            }
            return true;
        }

        // Real-time paced frames until cancelled or Application.Quit; then OnApplicationQuit and PlayerPrefs saved.
        public static void Run(CancellationToken token)
        {
            var clock = Stopwatch.StartNew();
            long frames = 0;
            while (!token.IsCancellationRequested && !QuitRequested)
            {
                Step();
                frames++;
                // Pacing counts from the first frame rather than per frame: after 3 frames at 1/30
                // s the target is 100 ms, so at 80 ms elapsed it sleeps 20 ms, and a loop running
                // late runs frames back to back until it catches up, with deltaTime unchanged,
                // unlike Unity.
                var wait = frames * FrameSeconds * 1000.0 - clock.ElapsedMilliseconds;
                if (wait > 0) token.WaitHandle.WaitOne((int)wait);
            }
            Send("OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        // Calls the static [RuntimeInitializeOnLoadMethod] methods, BeforeSceneLoad ones first.
        public static void RunInitializeOnLoadMethods(params Assembly[] assemblies)
        {
            var methods = new List<KeyValuePair<MethodInfo, RuntimeInitializeLoadType>>();
            foreach (var assembly in assemblies)
                foreach (var type in assembly.GetTypes())
                    foreach (var m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var a = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (a != null) methods.Add(new KeyValuePair<MethodInfo, RuntimeInitializeLoadType>(m, a.loadType));
                    }
            // Only BeforeSceneLoad is set apart: every other load type runs after it, each group
            // in discovery order since OrderBy is stable, whereas Unity runs
            // SubsystemRegistration, AfterAssembliesLoaded and BeforeSplashScreen ahead of
            // BeforeSceneLoad and AfterSceneLoad once the first scene has loaded.
            foreach (var m in methods.OrderBy(p => p.Value == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1))
            {
                try { m.Key.Invoke(null, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        // Pausing also writes PlayerPrefs, as an Android player does when sent to the background.
        public static void SendApplicationPause(bool paused)
        {
            Send("OnApplicationPause", paused, false);
            if (paused) PlayerPrefs.Save();
        }

        public static void SendApplicationFocus(bool focused) { Send("OnApplicationFocus", focused, false); }

        // Destroys every object and clears scenes, time, input, loaded assets and PlayerPrefs (in memory), so a test starts clean.
        public static void Reset()
        {
            foreach (var go in s_GameObjects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            foreach (var so in s_ScriptableObjects.ToArray()) DestroyNow(so);
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_ScriptableObjects.Clear();
            s_AsyncOperations.Clear();
            s_Coroutines.Clear();
            s_StartQueue.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_Pending.Clear();
            s_FixedTime = 0f;
            QuitRequested = false;
            Time.Reset();
            // A fixed seed of zero makes Random repeat the same sequence after each Reset; a Unity
            // player does not start from a fixed seed.
            Random.InitState(0);
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            SceneManagement.SceneManager.Reset();
        }

        // Sends a message to every behaviour that has started and is active and enabled (or, for pause/focus/quit, to every awake one).
        static void Send(string message, object arg = null, bool startedOnly = true)
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !Messages.Has(mb.GetType(), message)) continue;
                if (startedOnly ? !mb.m_Started || !mb.isActiveAndEnabled : !mb.m_Awoken || !mb.gameObject.activeInHierarchy) continue;
                Messages.Invoke(mb, message, arg, arg != null, false);
            }
        }

        static void RunStarts()
        {
            while (s_StartQueue.Count > 0)
            {
                var batch = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                foreach (var mb in batch)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Destroyed || mb.m_Started || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    var routine = Messages.Invoke(mb, "Start", null, false, false) as IEnumerator;
                    if (routine != null) StartCoroutine(mb, routine, null);
                }
            }
        }

        // Awake once the object is active; OnEnable/OnDisable as "active and enabled" changes; queues Start.
        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.m_GameObject == null) return;
            var go = mb.m_GameObject;
            if (go.activeInHierarchy && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Invoke(mb, "Awake", null, false, false);
                if (mb.m_Destroyed) return;
            }
            var want = mb.m_Awoken && mb.isActiveAndEnabled;
            if (want && !mb.m_EnableCalled)
            {
                mb.m_EnableCalled = true;
                if (!mb.m_Started && !mb.m_StartQueued) { mb.m_StartQueued = true; s_StartQueue.Add(mb); }
                Messages.Invoke(mb, "OnEnable", null, false, false);
            }
            else if (!want && mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                Messages.Invoke(mb, "OnDisable", null, false, false);
            }
        }

        // After an object's activity changed: Refresh its behaviours and its children's; an inactive object's coroutines stop.
        internal static void RefreshTree(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null) continue;
                Refresh(mb);
                if (!go.activeInHierarchy) StopCoroutines(mb, co => true);
            }
            foreach (var child in go.transform.m_Children.ToArray()) RefreshTree(child.m_GameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!", owner);
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (co.m_Owner == (object)owner && match(co)) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
        }

        // Runs the routine to its next wait; nested IEnumerators (and CustomYieldInstructions) run inside it.
        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0)
                {
                    Finish(co);
                    foreach (var waiting in s_Coroutines.ToArray())
                        if (waiting.m_Wait == co && !waiting.m_Done) Advance(waiting);
                    return;
                }
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, co.m_Owner); Finish(co); return; }
                if (co.m_Done) return;
                if (!moved) { co.m_Stack.Pop(); continue; }
                var current = top.Current;
                var nested = current as IEnumerator;
                if (nested != null) { co.m_Stack.Push(nested); continue; }
                var other = current as Coroutine;
                if (other != null && other.m_Done) continue;
                co.m_Wait = current;
                co.m_WaitFrame = Time.frameCount;
                var seconds = current as WaitForSeconds;
                if (seconds != null) co.m_WaitUntil = Time.time + seconds.m_Seconds;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed) { Finish(co); continue; }
                var wait = co.m_Wait;
                if ((wait is WaitForEndOfFrame) != endOfFrame) continue;
                var other = wait as Coroutine;
                var op = wait as AsyncOperation;
                var ready = other != null ? other.m_Done
                    : op != null ? op.isDone
                    : co.m_WaitFrame < Time.frameCount && (!(wait is WaitForSeconds) || Time.time >= co.m_WaitUntil);
                if (ready || endOfFrame) Advance(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            s_Invokes.Add(new InvokeCall { Owner = owner, Method = method, Due = Time.time + time });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(c => c.Owner == (object)owner && (method == null || c.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(c => c.Owner == (object)owner && c.Method == method);
        }

        static void RunInvokes()
        {
            foreach (var call in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(call) || call.Due > Time.time) continue;
                s_Invokes.Remove(call);
                if (!call.Owner.m_Destroyed) Messages.Invoke(call.Owner, call.Method, null, false, true);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        // OnDisable then OnDestroy for the behaviours concerned; then the objects count as null.
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            var go = obj as GameObject;
            var component = obj as Component;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed.", obj); return; }
            if (go != null || component is MonoBehaviour)
            {
                var behaviours = go != null ? go.GetComponentsInChildren<MonoBehaviour>(true) : new[] { (MonoBehaviour)component };
                foreach (var mb in behaviours)
                    if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Messages.Invoke(mb, "OnDisable", null, false, false); }
                foreach (var mb in behaviours)
                    if (mb.m_Awoken && !mb.m_Destroyed) Messages.Invoke(mb, "OnDestroy", null, false, false);
            }
            if (go != null)
            {
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (component != null)
            {
                MarkDestroyed(component);
                component.m_GameObject?.m_Components.Remove(component);
            }
            else
            {
                var so = obj as ScriptableObject;
                if (so != null && s_ScriptableObjects.Remove(so))
                {
                    Messages.Invoke(so, "OnDisable", null, false, false);
                    Messages.Invoke(so, "OnDestroy", null, false, false);
                }
                obj.m_Destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            s_GameObjects.Remove(go);
            foreach (var c in go.m_Components) MarkDestroyed(c);
            foreach (var child in go.transform.m_Children) MarkDestroyed(child.m_GameObject);
        }

        static void MarkDestroyed(Component c)
        {
            c.m_Destroyed = true;
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            s_Behaviours.Remove(mb);
            StopCoroutines(mb, co => true);
            CancelInvokes(mb, null);
        }
    }
}
