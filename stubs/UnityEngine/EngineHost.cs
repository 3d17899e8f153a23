// The frame loop that plays the engine's part, for the Player and the tests: each frame advances Time,
// runs the fixed steps (0.02 s), Start, Update, coroutines, Invoke, LateUpdate, end-of-frame coroutines and
// the deferred Destroy calls, as the engine orders them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Drives simulated frames for code written against the engine. Each Frame first runs actions
    /// posted from any thread, then starts enabled behaviours, then runs fixed steps from an
    /// accumulator of elapsed time. After that come Update, coroutines by phase, pending Invokes,
    /// LateUpdate, end-of-frame coroutines, and queued or timed destroys. Behaviours, coroutines
    /// and destroy queues live in static lists shared across frames, and Reset empties them.
    /// Configure sets the data paths and reloads PlayerPrefs.
    /// </summary>
    public static class EngineHost
    {
        internal enum Phase { Update, Fixed, EndOfFrame }

        static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> s_TimedDestroy = new List<KeyValuePair<float, Object>>();
        static readonly Queue<Action> s_MainThread = new Queue<Action>();
        static float s_FixedAccumulator;

        /// <summary>Exceptions the game's code threw inside engine messages (also logged, as the engine does).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>True once Application.Quit has been called.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Sets the folders the engine reports: Application.dataPath (its StreamingAssets next to it) and persistentDataPath.</summary>
        public static void Configure(string dataPath, string persistentDataPath)
        {
            Application.s_DataPath = Path.GetFullPath(dataPath).Replace('\\', '/');
            Application.s_PersistentDataPath = Path.GetFullPath(persistentDataPath).Replace('\\', '/');
            Directory.CreateDirectory(Application.s_PersistentDataPath);
            PlayerPrefs.Reload();
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float deltaTime)
        {
            RunMainThreadActions();
            SceneManagement.SceneManager.Tick();
            Time.BeginFrame(deltaTime);
            RunStarts();
            s_FixedAccumulator += Time.deltaTime;
            // With deltaTime 0.05 and fixedDeltaTime 0.02, this runs two fixed steps and carries
            // 0.01 into the next frame; a zero fixedDeltaTime runs none.
            while (s_FixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.InFixed(true);
                foreach (var b in Live()) b.OnFixedUpdate();
                ResumeCoroutines(Phase.Fixed);
                Time.InFixed(false);
            }
            RunStarts();
            Input.BeginFrameEvents();
            foreach (var b in Live()) b.OnUpdate();
            ResumeCoroutines(Phase.Update);
            foreach (var b in s_Behaviours.ToArray())
            {
                var m = b as MonoBehaviour;
                if (m != null && m.m_Invokes.Count > 0 && !m.m_Destroyed) m.RunInvokes();
            }
            foreach (var b in Live()) b.OnLateUpdate();
            ResumeCoroutines(Phase.EndOfFrame);
            RunDestroys();
            Input.EndFrame();
        }

        /// <summary>Runs frames of the given length (default 1/30 s) and returns how many ran.</summary>
        public static int RunFrames(int count, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
            return count;
        }

        /// <summary>Runs frames until the condition holds or maxFrames have run; returns whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 600, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame(deltaTime);
            }
            return condition();
        }

        /// <summary>Queues an action to run on the main thread at the start of the next frame.</summary>
        public static void Post(Action action)
        {
            lock (s_MainThread) s_MainThread.Enqueue(action);
        }

        /// <summary>Destroys every object and clears the engine's state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.s_All.ToArray())
                if (go && go.transform.parent == null) go.DestroyNow();
            GameObject.s_All.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_DestroyQueue.Clear();
            s_TimedDestroy.Clear();
            lock (s_MainThread) s_MainThread.Clear();
            Exceptions.Clear();
            s_FixedAccumulator = 0f;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            Debug.logger.filterLogType = LogType.Log;
            SceneManagement.SceneManager.Reset();
            AssetBundle.UnloadAllAssetBundles(true);
        }

        /// <summary>Quits as the engine does: OnApplicationQuit to every live behaviour.</summary>
        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (var go in GameObject.s_All.ToArray())
                foreach (var c in go.m_Components.ToArray())
                {
                    var b = c as Behaviour;
                    if (b != null && b.m_Awoken && !b.m_Destroyed) b.OnQuit();
                }
        }

        internal static void Register(Behaviour b)
        {
            if (!s_Behaviours.Contains(b)) s_Behaviours.Add(b);
        }

        internal static void Unregister(Behaviour b)
        {
            var m = b as MonoBehaviour;
            if (m != null && m.m_Invokes.Count > 0 && !m.m_Destroyed) return;
            s_Behaviours.Remove(b);
        }

        internal static void StartCoroutine(Coroutine co)
        {
            co.Step();
            if (!co.Done) s_Coroutines.Add(co);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        internal static void QueueDestroyAt(Object obj, float time)
        {
            s_TimedDestroy.Add(new KeyValuePair<float, Object>(time, obj));
        }

        internal static void Log(Exception e)
        {
            Exceptions.Add(e);
        }

        static IEnumerable<Behaviour> Live()
        {
            return s_Behaviours.ToArray().Where(b => b.m_IsEnabledState && !b.m_Destroyed && b.m_Started);
        }

        static void RunStarts()
        {
            bool any = true;
            // Repeats because a Start may enable or add behaviours, which then start in the same
            // frame.
            while (any)
            {
                any = false;
                foreach (var b in s_Behaviours.ToArray())
                {
                    if (b.m_Started || !b.m_IsEnabledState || b.m_Destroyed) continue;
                    b.m_Started = true;
                    any = true;
                    b.OnStart();
                }
            }
        }

        static void ResumeCoroutines(Phase phase)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.Done) { s_Coroutines.Remove(co); continue; }
                if (co.Phase != phase || (co.Ready != null && !co.Ready())) continue;
                co.Step();
                if (co.Done) s_Coroutines.Remove(co);
            }
        }

        static void RunDestroys()
        {
            for (int i = s_TimedDestroy.Count - 1; i >= 0; i--)
            {
                if (s_TimedDestroy[i].Key > Time.time) continue;
                QueueDestroy(s_TimedDestroy[i].Value);
                s_TimedDestroy.RemoveAt(i);
            }
            var queue = s_DestroyQueue.ToArray();
            s_DestroyQueue.Clear();
            foreach (var o in queue) if (o) o.DestroyNow();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        static void RunMainThreadActions()
        {
            while (true)
            {
                Action a;
                lock (s_MainThread)
                {
                    if (s_MainThread.Count == 0) return;
                    a = s_MainThread.Dequeue();
                }
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
