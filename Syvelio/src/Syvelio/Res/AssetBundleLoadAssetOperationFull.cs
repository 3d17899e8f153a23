/*
 * Loads one asset, or an asset with all its sub-assets, asynchronously from a bundle that
 * AssetBundleManager has already loaded. Update starts the Unity request once the bundle and its
 * dependencies are ready. IsDone follows that request or ends on a recorded bundle error. The
 * getters return results only after completion.
 */
using System;
using UnityEngine;

namespace Syvelio.Res
{
    /// <summary>
    /// 从已加载的ab包中异步取资源; loadAll 时取该资源及其子资源(图集中的全部 Sprite)
    /// </summary>
    public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
    {
        protected string m_AssetBundleName;
        protected string m_AssetName;
        protected string m_DownloadingError;
        protected Type m_Type;
        protected bool m_LoadAll;
        protected AssetBundleRequest m_Request = null;

        public AssetBundleLoadAssetOperationFull(string bundleName, string assetName, Type type, bool loadAll = false)
        {
            m_AssetBundleName = bundleName;
            m_AssetName = assetName;
            m_Type = type;
            m_LoadAll = loadAll;
        }

        // 返回 false 表示不再需要推进
        public override bool Update()
        {
            // The request is started only once; later calls do nothing.
            if (m_Request != null)
                return false;

            LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
            if (bundle != null)
            {
                if (m_LoadAll)
                    m_Request = bundle.m_AssetBundle.LoadAssetWithSubAssetsAsync(m_AssetName, m_Type);
                else
                    m_Request = bundle.m_AssetBundle.LoadAssetAsync(m_AssetName, m_Type);
                return false;
            }
            // Returns true while the bundle is not ready; this also covers the error case, which
            // IsDone then ends.
            return true;
        }

        public override bool IsDone()
        {
            // 包加载失败时结束, 取到的资源为 null
            if (m_Request == null && m_DownloadingError != null)
            {
                Debug.LogError(m_DownloadingError);
                return true;
            }
            return m_Request != null && m_Request.isDone;
        }

        public override T GetAsset<T>()
        {
            if (m_Request != null && m_Request.isDone)
                return m_Request.asset as T;
            // Before completion, or after a bundle error, the result is null.
            return null;
        }

        public override T[] GetAllAsset<T>()
        {
            if (m_Request == null || !m_Request.isDone)
                return null;
            UnityEngine.Object[] all = m_Request.allAssets;
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
            {
                // Sub-assets that are not a T are left null, so the array length always equals the
                // length of allAssets.
                result[i] = all[i] as T;
            }
            return result;
        }
    }
}
