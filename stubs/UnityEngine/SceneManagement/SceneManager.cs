// Stand-in for Unity's SceneManager: scenes are not written, so loading one (by name or index) gives an empty
// scene: in Single mode the root objects not kept by DontDestroyOnLoad are destroyed. LoadSceneAsync completes
// over the next frames.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal string m_Name;
        public string name { get { return m_Name; } }
    }

    public static class SceneManager
    {
        static Scene s_Active = new Scene { m_Name = "Boot" };
        static readonly List<(AsyncOperation op, Scene scene, LoadSceneMode mode)> s_Pending = new List<(AsyncOperation, Scene, LoadSceneMode)>();

        /// <summary>The scenes loaded so far, by name, in order.</summary>
        public static readonly List<string> LoadedScenes = new List<string>();

        public static Scene GetActiveScene() { return s_Active; }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            s_Pending.Add((op, new Scene { m_Name = sceneName }, mode));
            return op;
        }

        // Called by the frame loop: an async load reaches 0.9 in one frame, then finishes once activation is allowed.
        internal static void Tick()
        {
            foreach (var p in s_Pending.ToArray())
            {
                var op = p.op;
                if (op.progress < 0.9f) { op.SetProgress(0.9f); continue; }
                if (!op.allowSceneActivation) continue;
                s_Pending.Remove(p);
                Finish(p.scene, p.mode);
                op.Complete();
            }
        }

        static void Finish(Scene scene, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in GameObject.s_All.ToArray())
                    if (go && go.transform.parent == null && !go.m_DontDestroyOnLoad) go.DestroyNow();
                s_Active = scene;
                Time.LevelLoaded();
            }
            LoadedScenes.Add(scene.m_Name);
        }

        internal static void Reset()
        {
            s_Active = new Scene { m_Name = "Boot" };
            s_Pending.Clear();
            LoadedScenes.Clear();
        }
    }
}
