// Stand-in for the Unity engine: the player loop. It keeps the scene's objects, calls Awake,
// OnEnable, OnDisable, Start (before the first Update), Update, LateUpdate and OnDestroy, runs
// Invoke and coroutines on scaled time, ends destroyed objects at the end of the frame and loads
// levels. The host (stubs/Player, or a test) drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeat;
        }

        private sealed class PendingDestroy
        {
            public Object target;
            public float time;
        }

        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        private static readonly List<PendingDestroy> s_destroys = new List<PendingDestroy>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static int s_pendingLevel = -1;
        private static AsyncOperation s_pendingOperation;

        /// <summary>Seconds of game time that one frame lasts.</summary>
        public static float frameTime = 1f / 30f;

        /// <summary>The host's part of a level: makes the level's root objects (scenes are not written).</summary>
        public static Action<int> levelBuilder;

        /// <summary>Called at the end of every frame, after destroyed objects are gone.</summary>
        public static event Action frameEnded;

        internal static void Register(GameObject go)
        {
            s_objects.Add(go);
        }

        /// <summary>The scene's live objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed)
                    yield return go;
            }
        }

        private static bool ShouldRun(MonoBehaviour mb)
        {
            return !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static void RefreshComponent(Component component)
        {
            if (component is MonoBehaviour mb)
                Refresh(mb);
        }

        internal static void RefreshHierarchy(GameObject go)
        {
            if (go.m_isAsset || go.m_destroyed)
                return;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                    Refresh(mb);
            }
            foreach (Transform child in go.transform.m_children.ToArray())
                RefreshHierarchy(child.gameObject);
        }

        private static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (go.m_isAsset || mb.m_destroyed)
                return;
            if (!mb.m_registered)
            {
                mb.m_registered = true;
                s_behaviours.Add(mb);
            }
            if (!go.activeInHierarchy)
            {
                if (mb.m_coroutines.Count > 0)
                    mb.StopAllCoroutines();
                if (mb.m_onEnabled)
                {
                    mb.m_onEnabled = false;
                    Messages.Send(mb, "OnDisable");
                }
                return;
            }
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Messages.Send(mb, "Awake");
                if (mb.m_destroyed)
                    return;
            }
            if (ShouldRun(mb) && !mb.m_onEnabled)
            {
                mb.m_onEnabled = true;
                Messages.Send(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.m_onEnabled)
            {
                mb.m_onEnabled = false;
                Messages.Send(mb, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            foreach (PendingDestroy p in s_destroys)
            {
                if (ReferenceEquals(p.target, obj))
                {
                    p.time = Math.Min(p.time, Time.time + t);
                    return;
                }
            }
            s_destroys.Add(new PendingDestroy { target = obj, time = Time.time + t });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.m_components.ToArray())
                    EndComponent(c);
                go.m_destroyed = true;
                Transform parent = go.transform.m_parent;
                if (parent != null)
                    parent.m_children.Remove(go.transform);
                s_objects.Remove(go);
            }
            else if (obj is Component component)
            {
                if (component is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                EndComponent(component);
                component.gameObject.m_components.Remove(component);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        private static void EndComponent(Component c)
        {
            if (c is MonoBehaviour mb && !mb.m_destroyed)
            {
                if (mb.m_onEnabled)
                {
                    mb.m_onEnabled = false;
                    Messages.Send(mb, "OnDisable");
                }
                mb.StopAllCoroutines();
                CancelInvoke(mb, null);
                if (mb.m_awoken)
                    Messages.Send(mb, "OnDestroy");
                s_behaviours.Remove(mb);
            }
            c.m_destroyed = true;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_invokes.RemoveAll(e => ReferenceEquals(e.target, target) && (method == null || e.method == method));
        }

        /// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
        internal static void Step(Coroutine c)
        {
            if (!s_coroutines.Contains(c))
                s_coroutines.Add(c);
            bool more;
            try
            {
                more = c.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                EndCoroutine(c);
                return;
            }
            if (c.m_done)
                return;
            if (!more)
            {
                EndCoroutine(c);
                return;
            }
            c.m_waitFor = c.m_routine.Current;
            c.m_resumeFrame = Time.frameCount + 1;
            if (c.m_waitFor is WaitForSeconds wait)
                c.m_resumeTime = Time.time + wait.m_seconds;
        }

        internal static void EndCoroutine(Coroutine c)
        {
            c.m_done = true;
            c.m_owner.m_coroutines.Remove(c);
            s_coroutines.Remove(c);
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.m_waitFor)
            {
                case WaitForSeconds _:
                    return Time.time >= c.m_resumeTime;
                case WWW www:
                    return www.isDone;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    // Any other yielded value, including null, WaitForEndOfFrame and another
                    // Coroutine, resumes at the next frame's coroutine pass. Unity instead resumes
                    // WaitForEndOfFrame at the end of the same frame, and makes a yielded
                    // Coroutine wait until that coroutine has finished.
                    return Time.frameCount >= c.m_resumeFrame;
            }
        }

        private static void Pass(string message, bool start)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (!ShouldRun(mb) || mb.m_started != !start)
                    continue;
                if (start)
                    mb.m_started = true;
                Messages.Send(mb, message);
            }
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Frame()
        {
            // Each frame advances game time by the fixed frameTime rather than by real elapsed
            // time, and the loop sends no FixedUpdate or OnGUI and runs no physics step, unlike
            // Unity.
            WWW.WaitForPending();
            Time.Advance(frameTime);
            Pass("Start", true);
            Pass("Update", false);
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(e) || e.time > Time.time)
                    continue;
                if (e.target.m_destroyed)
                {
                    s_invokes.Remove(e);
                    continue;
                }
                if (e.repeat > 0f)
                    e.time += e.repeat;
                else
                    s_invokes.Remove(e);
                Messages.Send(e.target, e.method);
            }
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (!c.m_done && Ready(c))
                    Step(c);
            }
            Pass("LateUpdate", false);
            foreach (PendingDestroy p in s_destroys.ToArray())
            {
                if (p.time <= Time.time)
                {
                    s_destroys.Remove(p);
                    DestroyNow(p.target);
                }
            }
            if (s_pendingLevel >= 0)
            {
                int level = s_pendingLevel;
                s_pendingLevel = -1;
                LoadLevelNow(level);
                if (s_pendingOperation != null)
                    s_pendingOperation.isDone = true;
                s_pendingOperation = null;
            }
            Input.EndFrame();
            frameEnded?.Invoke();
        }

        /// <summary>Runs frames until the given seconds of unscaled time have passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / frameTime - 1E-4);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        internal static AsyncOperation RequestLevel(int index)
        {
            s_pendingLevel = index;
            s_pendingOperation = new AsyncOperation();
            return s_pendingOperation;
        }

        /// <summary>Ends every object not kept by DontDestroyOnLoad and makes the level's roots.</summary>
        public static void LoadLevelNow(int index)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (go.transform.parent == null && !go.m_keepOnLoad)
                    DestroyNow(go);
            }
            Application.SetLoadedLevel(index);
            levelBuilder?.Invoke(index);
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (ShouldRun(mb))
                    Messages.Send(mb, "OnLevelWasLoaded", index);
            }
        }

        /// <summary>Sends a message to every running script, as for OnApplicationPause or OnApplicationQuit.</summary>
        public static void Broadcast(string message, object value = null)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (ShouldRun(mb))
                    Messages.Send(mb, message, value);
            }
        }

        /// <summary>Ends every object and clears the clock, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in SceneObjects())
            {
                if (go.transform.parent == null)
                    DestroyNow(go);
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_invokes.Clear();
            s_destroys.Clear();
            s_coroutines.Clear();
            s_pendingLevel = -1;
            s_pendingOperation = null;
            frameEnded = null;
            Time.ResetClock();
            Input.Clear();
            Application.quitRequested = false;
        }
    }
}
