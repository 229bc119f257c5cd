// Stand-in for the Unity engine (headless): the player loop (Start/Update/coroutines/LateUpdate/
// end of frame/destroys, in Unity's order), lifecycle messages by reflection, and Time on the wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameSeconds = 1f / 60f;
        public static bool QuitRequested;                                 // set by Application.Quit
        public static readonly List<Exception> Exceptions = new List<Exception>();   // logged, as Unity does

        internal static readonly List<GameObject> s_lstRoots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_lstBehaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> s_lstRoutines = new List<Routine>();
        internal static readonly List<KeyValuePair<Object, float>> s_lstDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> s_dicMethods = new Dictionary<(Type, string), MethodInfo>();
        static float s_fFrameStart;
        enum Phase { Fixed, Update, EndOfFrame }

        // One frame: time, input, fixed-update waits, Start, Update, coroutines, LateUpdate, end of frame, destroys.
        public static void RunFrame()
        {
            s_fFrameStart = Time.realtimeSinceStartup;
            Time.Advance();
            Input.NextFrame();
            // Only coroutines waiting on WaitForFixedUpdate resume here, exactly once per frame,
            // and no FixedUpdate message is sent to scripts; Unity calls FixedUpdate and may run
            // zero or several fixed steps in one frame.
            Resume(Phase.Fixed);
            foreach (MonoBehaviour mb in s_lstBehaviours.ToArray())
            {
                if (!mb.m_bStarted && Live(mb))
                {
                    mb.m_bStarted = true;
                    Message(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in s_lstBehaviours.ToArray()) if (mb.m_bStarted && Live(mb)) Message(mb, "Update");
            Resume(Phase.Update);
            foreach (MonoBehaviour mb in s_lstBehaviours.ToArray()) if (mb.m_bStarted && Live(mb)) Message(mb, "LateUpdate");
            Resume(Phase.EndOfFrame);
            for (int i = 0; i < s_lstDestroy.Count; i++)
            {
                if (s_lstDestroy[i].Value > Time.time) continue;
                Object o = s_lstDestroy[i].Key;
                s_lstDestroy.RemoveAt(i--);
                DestroyNow(o);
            }
            s_lstBehaviours.RemoveAll(mb => mb.m_bDestroyed);
        }

        // Runs frames at about 60 per second for that many seconds of wall-clock time.
        public static void RunFor(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end) { RunFrame(); Pace(); }
        }

        // Runs frames until cond() holds (true) or the timeout passes (false).
        public static bool RunUntil(Func<bool> cond, float timeoutSeconds)
        {
            float end = Time.realtimeSinceStartup + timeoutSeconds;
            while (!cond())
            {
                if (Time.realtimeSinceStartup >= end) return false;
                RunFrame();
                Pace();
            }
            return true;
        }

        static void Pace()
        {
            int ms = (int)((s_fFrameStart + FrameSeconds - Time.realtimeSinceStartup) * 1000f);
            if (ms > 0) Thread.Sleep(ms);
        }

        // Destroys every scene object and clears the engine's state (between tests).
        public static void Reset()
        {
            foreach (GameObject go in s_lstRoots.ToArray()) DestroyNow(go);
            s_lstRoots.Clear();
            s_lstBehaviours.Clear();
            s_lstRoutines.Clear();
            s_lstDestroy.Clear();
            Exceptions.Clear();
            QuitRequested = false;
            Time.timeScale = 1f;
            Input.Clear();
            Resources.s_dicCache.Clear();
        }

        // Sends OnApplicationQuit to every script, as Unity does when the player exits.
        public static void SendApplicationQuit()
        {
            foreach (MonoBehaviour mb in s_lstBehaviours.ToArray()) if (!mb.m_bDestroyed) Message(mb, "OnApplicationQuit");
        }

        static bool Live(MonoBehaviour mb) { return !mb.m_bDestroyed && mb.m_bEnabled && mb.gameObject.activeInHierarchy; }

        internal static void Message(MonoBehaviour mb, string method)
        {
            var key = (mb.GetType(), method);
            MethodInfo mi;
            if (!s_dicMethods.TryGetValue(key, out mi))
            {
                for (Type t = key.Item1; mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    mi = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_dicMethods[key] = mi;
            }
            // The return value of the invoked method is dropped, so a Start or other message
            // declared as IEnumerator never runs its body here, where Unity starts it as a
            // coroutine.
            if (mi != null) Call(mb, mi, null);
        }

        internal static void Call(object target, MethodInfo mi, object[] args)
        {
            try { mi.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Console.Error.WriteLine(e);
        }

        // Awake once, then OnEnable if enabled (an active scene object got the script or became active).
        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.m_bAwoken || mb.m_bDestroyed) return;
            mb.m_bAwoken = true;
            s_lstBehaviours.Add(mb);
            Message(mb, "Awake");
            if (Live(mb)) Message(mb, "OnEnable");
        }

        internal static void ActivateTree(GameObject go)
        {
            var lst = new List<MonoBehaviour>();
            Collect(go, lst);
            foreach (MonoBehaviour mb in lst) if (mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Collect(GameObject go, List<MonoBehaviour> lst)
        {
            foreach (Component c in go.m_lstComponents) if (c is MonoBehaviour) lst.Add((MonoBehaviour)c);
            foreach (Transform t in go.transform.m_lstChildren) Collect(t.gameObject, lst);
        }

        // Runs a change of active state or parent and sends Awake/OnEnable/OnDisable to the scripts
        // whose activeInHierarchy it flipped; deactivation stops their coroutines.
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            if (go.m_bTemplate) { change(); return; }
            var lst = new List<MonoBehaviour>();
            Collect(go, lst);
            var was = lst.ConvertAll(mb => mb.gameObject.activeInHierarchy);
            change();
            for (int i = 0; i < lst.Count; i++)
            {
                MonoBehaviour mb = lst[i];
                bool now = mb.gameObject.activeInHierarchy;
                if (mb.m_bDestroyed || now == was[i]) continue;
                if (now) { if (!mb.m_bAwoken) Wake(mb); else if (mb.m_bEnabled) Message(mb, "OnEnable"); }
                else if (mb.m_bAwoken)
                {
                    if (mb.m_bEnabled) Message(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            var go = o as GameObject;
            var c = o as Component;
            if ((go ?? (c != null ? c.gameObject : null)) is GameObject owner && owner.m_bTemplate) return;   // assets stay
            if (c is Transform) { Debug.LogWarning("Can't destroy Transform component of '" + c.name + "'."); return; }
            var lst = new List<MonoBehaviour>();
            if (go != null) Collect(go, lst); else if (c is MonoBehaviour) lst.Add((MonoBehaviour)c);
            foreach (MonoBehaviour mb in lst) if (mb.m_bAwoken && Live(mb)) Message(mb, "OnDisable");
            foreach (MonoBehaviour mb in lst) if (mb.m_bAwoken && !mb.m_bDestroyed) Message(mb, "OnDestroy");
            foreach (MonoBehaviour mb in lst) mb.StopAllCoroutines();
            if (go != null)
            {
                Transform t = go.transform;
                if (t.m_parent != null) t.m_parent.m_lstChildren.Remove(t);
                else s_lstRoots.Remove(go);
                t.m_parent = null;
                MarkDestroyed(go);
            }
            else if (c != null)
            {
                c.gameObject.m_lstComponents.Remove(c);
                c.m_bDestroyed = true;
            }
            else o.m_bDestroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_bDestroyed = true;
            foreach (Component c in go.m_lstComponents) c.m_bDestroyed = true;
            foreach (Transform t in go.transform.m_lstChildren) MarkDestroyed(t.gameObject);
        }

        // Runs a coroutine until its next yield; a yielded IEnumerator runs nested in place.
        internal static void Step(Routine r)
        {
            while (true)
            {
                if (r.m_handle.m_bDone) return;
                IEnumerator top = r.m_stack.Peek();
                bool bMore;
                try { bMore = top.MoveNext(); }
                catch (Exception e) { Report(e); r.Finish(); return; }
                if (!bMore)
                {
                    r.m_stack.Pop();
                    if (r.m_stack.Count == 0)
                    {
                        r.Finish();
                        foreach (Routine w in s_lstRoutines.ToArray())       // whoever waited on it goes on now
                            if (w.m_wait == r.m_handle && !w.m_owner.m_bDestroyed) Step(w);
                        return;
                    }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator) { r.m_stack.Push((IEnumerator)cur); continue; }
                r.m_wait = cur;
                r.m_iFrame = Time.frameCount;
                if (cur is WaitForSeconds) r.m_fResumeAt = Time.time + ((WaitForSeconds)cur).m_fSeconds;
                return;
            }
        }

        static void Resume(Phase phase)
        {
            foreach (Routine r in s_lstRoutines.ToArray())
            {
                if (r.m_handle.m_bDone) continue;
                if (r.m_owner.m_bDestroyed) { r.Finish(); continue; }
                if (Ready(r, phase)) Step(r);
            }
        }

        static bool Ready(Routine r, Phase phase)
        {
            object w = r.m_wait;
            if (phase == Phase.Fixed) return w is WaitForFixedUpdate;
            if (phase == Phase.EndOfFrame) return w is WaitForEndOfFrame;
            if (w is WaitForEndOfFrame || w is WaitForFixedUpdate || Time.frameCount <= r.m_iFrame) return false;
            if (w is WaitForSeconds) return Time.time >= r.m_fResumeAt;
            if (w is Coroutine) return ((Coroutine)w).m_bDone;
            if (w is WWW) return ((WWW)w).isDone;
            return true;
        }
    }

    public static class Time
    {
        static readonly Stopwatch s_sw = Stopwatch.StartNew();
        static float s_fLast;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Counts from the first use of the Time class, not from the start of the player as in
        /// Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_sw.Elapsed.TotalSeconds; } }

        internal static void Advance()
        {
            float now = realtimeSinceStartup;
            unscaledDeltaTime = frameCount == 0 ? 0.02f : now - s_fLast;
            s_fLast = now;
            deltaTime = Math.Min(unscaledDeltaTime, 1f / 3f) * timeScale;   // Unity's maximumDeltaTime
            time += deltaTime;
            frameCount++;
        }
    }
}
