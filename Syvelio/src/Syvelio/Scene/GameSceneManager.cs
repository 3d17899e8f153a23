/*
 * Keeps one lazily created registry of scenes keyed by SceneID and tracks which one is current.
 * The first SwitchScene enters the target and tells every other registered scene to leave. Later
 * switches show the loading overlay, leave the current scene, enter the target and enable its
 * input. Clear empties the registry, so the next switch takes the first-run path again.
 */
using System.Collections.Generic;

namespace Syvelio.Scene
{
    public class GameSceneManager : IManager
    {
        static GameSceneManager instance = null;
        Dictionary<SceneIDEnum, IScene> sceneDic = new Dictionary<SceneIDEnum, IScene>();

        private GameSceneManager()
        {
            CurrentScene = null;
        }

        public static GameSceneManager Instance
        {
            get
            {
                // Created on first access; the constructor is private.
                if (instance == null) {
                    instance = new GameSceneManager();
                }
                return instance;
            }
        }

        public IScene CurrentScene
        {
            get;
            private set;
        }

        public void RegisterScene(IScene scene)
        {
            // The first scene registered under an ID wins, and later ones with the same ID are
            // ignored.
            if (sceneDic.ContainsKey(scene.SceneID)) {
                return;
            }
            sceneDic[scene.SceneID] = scene;
        }

        public void SwitchScene(SceneIDEnum targetSceneID)
        {
            // 前端第一次运行跳转调用这里
            if (CurrentScene == null) {
                // If the target is not registered, every scene leaves and CurrentScene stays null.
                InitScenes(targetSceneID);
            } else {
                if (targetSceneID == CurrentScene.SceneID) {
                    // Switching to the current scene or to an unregistered ID does nothing, not
                    // even the overlay.
                    return;
                }
                if (!sceneDic.ContainsKey(targetSceneID)) {
                    return;
                }
                
                Syvelio.UI.UILoading.UIInterrim.Instance.Show(true, 0.5f);
                CurrentScene.LevelScene();

                IScene targetScene = sceneDic[targetSceneID];
                if (targetScene != null)
                {
                    targetScene.EnterScene();
                    CurrentScene = targetScene;
                    // Runs after CurrentScene is updated, so input is enabled on the new scene.
                    EnableCurrentSceneInput(true);
                }
            }
        }

        void InitScenes(SceneIDEnum targetSceneID)
        {
            foreach(var item in sceneDic) {
                if (item.Key == targetSceneID) {
                    item.Value.EnterScene();
                    CurrentScene = item.Value;
                    EnableCurrentSceneInput(true);
                } else {
                    item.Value.LevelScene();
                }
            }
        }

        public void Clear()
        {
            sceneDic.Clear();
            CurrentScene = null;
        }

        public void EnableCurrentSceneInput(bool enable)
        {
            if (CurrentScene != null) {
                CurrentScene.EnableInput(enable);
            }
        }

        public void EnableCurrentSceneCamera(bool enable)
        {
            if (CurrentScene != null) {
                CurrentScene.EnableCamera(enable);
            }
        }

        public void EnableSceneCamera(SceneIDEnum sceneID, bool enable)
        {
            if (!sceneDic.ContainsKey(sceneID)) {
                return;
            }
            var scene = sceneDic[sceneID];
            if (scene != null) {
                scene.EnableCamera(enable);
            }
        }
    }
}
