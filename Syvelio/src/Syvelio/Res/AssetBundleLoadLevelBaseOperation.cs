/*
 * Loads a scene packed in an asset bundle. Update waits until AssetBundleManager reports the
 * bundle and its dependencies loaded, then starts the scene load by name in Single or Additive
 * mode. IsDone ends when that operation finishes or on a bundle error. LoadLevelAsyncOp is exposed
 * for progress, and Update and IsDone are virtual for subclasses.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Syvelio.Res
{
    /// <summary>
    /// 场景加载操作: 场景ab包加载后开始异步加载场景, 场景加载完成时结束
    /// </summary>
    public class AssetBundleLoadLevelBaseOperation : IEnumerator
    {
        protected string m_AssetBundleName;
        protected string m_LevelName;
        protected bool m_IsAdditive;
        protected string m_DownloadingError;

        public AsyncOperation LoadLevelAsyncOp { get; protected set; }

        public AssetBundleLoadLevelBaseOperation(string assetbundleName, string levelName, bool isAdditive)
        {
            m_AssetBundleName = assetbundleName;
            m_LevelName = levelName;
            m_IsAdditive = isAdditive;
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            Update();
            return !IsDone();
        }

        public void Reset()
        {
        }

        public virtual bool Update()
        {
            if (LoadLevelAsyncOp != null)
                return false;

            LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
            if (bundle != null)
            {
                // A scene packed in a bundle can be found by name only after the bundle is loaded.
                LoadLevelAsyncOp = SceneManager.LoadSceneAsync(m_LevelName, m_IsAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
                return false;
            }
            return true;
        }

        public virtual bool IsDone()
        {
            if (LoadLevelAsyncOp == null && m_DownloadingError != null)
            {
                Debug.LogError(m_DownloadingError);
                return true;
            }
            return LoadLevelAsyncOp != null && LoadLevelAsyncOp.isDone;
        }
    }
}
