/*
 * Keeps loaded bundles with reference counts, a failure message per bundle name, and the
 * dependency lists read from the manifest. Loading is synchronous through LoadFromFile and adds
 * one reference to the bundle and one to each dependency. UnloadAssetBundle removes the same
 * references, and a bundle unloads when its count reaches zero. Until AssetBundleManifestObject is
 * set, no dependencies are loaded or recorded. The async operations read state back through
 * GetLoadedAssetBundle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Syvelio.Res
{
    /// <summary>
    /// ab包管理: 按包名加载(连同 manifest 中的依赖包)并计数引用, UnloadAssetBundle 计数归零时卸载
    /// 包文件位置由 AssetBundleLoader.GetBundleUrl 决定(沙盒优先, 其次安装包)
    /// (LoadedAssetBundle 等记录类见 AssetBundleManager.cs)
    /// </summary>
    public static class AssetBundleManager
    {
        /// <summary>
        /// Maps a bundle name to its loaded bundle and reference count; the entry is removed when
        /// the count drops to zero.
        /// </summary>
        static Dictionary<string, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();
        /// <summary>
        /// Holds the last load failure per bundle name; it is cleared when that bundle is loaded
        /// again through LoadAssetBundle.
        /// </summary>
        static Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string>();
        /// <summary>
        /// Holds the dependencies recorded when a bundle was loaded with a manifest, so unloading
        /// removes the same references.
        /// </summary>
        static Dictionary<string, string[]> m_Dependencies = new Dictionary<string, string[]>();

        public static AssetBundleManifest AssetBundleManifestObject { get; set; }

        /// <summary>
        /// 加载平台包(名为平台文件夹名)并返回取出 AssetBundleManifest 的操作; 平台包不存在时返回 null
        /// </summary>
        public static AssetBundleLoadManifestOperation Initialize(string manifestAssetBundleName)
        {
            // The manifest bundle is loaded without dependencies and keeps its reference.
            if (string.IsNullOrEmpty(manifestAssetBundleName) || !LoadAssetBundleInternal(manifestAssetBundleName))
            {
                Debug.LogError("AssetBundleManager.Initialize failed: " + manifestAssetBundleName);
                return null;
            }
            return new AssetBundleLoadManifestOperation(manifestAssetBundleName, "AssetBundleManifest", typeof(AssetBundleManifest));
        }

        /// <summary>
        /// 已加载且依赖包也都已加载时返回该包, 否则 null; 加载出错时 error 为错误信息
        /// </summary>
        public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
        {
            // Errors are checked first: a bundle whose own load failed is reported as null with
            // its message.
            if (m_DownloadingErrors.TryGetValue(assetBundleName, out error))
                return null;

            LoadedAssetBundle bundle = null;
            m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
            if (bundle == null)
                return null;

            string[] dependencies = null;
            // With no recorded dependencies, the bundle is ready as it is.
            if (!m_Dependencies.TryGetValue(assetBundleName, out dependencies))
                return bundle;

            foreach (string dependency in dependencies)
            {
                // A failed dependency does not hold the bundle back: the bundle is returned with
                // error set to that dependency's message.
                if (m_DownloadingErrors.TryGetValue(dependency, out error))
                    return bundle;
                LoadedAssetBundle dependentBundle;
                // A dependency that is still missing, with no error, means the bundle is not ready
                // yet.
                if (!m_LoadedAssetBundles.TryGetValue(dependency, out dependentBundle))
                    return null;
            }
            return bundle;
        }

        public static UnityEngine.Object LoadAsset(string assetBundleName, string assetName)
        {
            // Synchronous: loads the bundle and its dependencies, adding references, then reads
            // the asset; a missing asset still keeps those references.
            LoadedAssetBundle bundle = LoadAssetBundle(assetBundleName);
            if (bundle == null)
                return null;
            UnityEngine.Object asset = bundle.m_AssetBundle.LoadAsset(assetName);
            if (asset == null)
                Debug.LogError("AssetBundleManager.LoadAsset: there is no asset " + assetName + " in " + assetBundleName);
            return asset;
        }

        public static UnityEngine.Object[] LoadAllAsset(string assetBundleName, string assetName)
        {
            LoadedAssetBundle bundle = LoadAssetBundle(assetBundleName);
            if (bundle == null)
                return null;
            return bundle.m_AssetBundle.LoadAssetWithSubAssets(assetName);
        }

        /// <summary>
        /// 包已加载时直接取资源(并记一次引用); 未加载时返回 null
        /// </summary>
        public static UnityEngine.Object LoadAssetFromLoadedBundle(string assetBundleName, string assetName)
        {
            string error;
            LoadedAssetBundle bundle = GetLoadedAssetBundle(assetBundleName, out error);
            if (bundle == null)
                return null;
            UnityEngine.Object asset = bundle.m_AssetBundle.LoadAsset(assetName);
            // A reference is added only when the asset was found, unlike
            // LoadAllAssetFromLoadedBundle, which adds one whatever comes back.
            if (asset != null)
                LoadAssetBundle(assetBundleName);
            return asset;
        }

        public static UnityEngine.Object[] LoadAllAssetFromLoadedBundle(string assetBundleName, string assetName)
        {
            string error;
            LoadedAssetBundle bundle = GetLoadedAssetBundle(assetBundleName, out error);
            if (bundle == null)
                return null;
            LoadAssetBundle(assetBundleName);
            return bundle.m_AssetBundle.LoadAssetWithSubAssets(assetName);
        }

        public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type, bool loadAll)
        {
            // The bundle is loaded here synchronously and keeps its references until
            // UnloadAssetBundle; the returned operation only starts the asset request.
            LoadAssetBundle(assetBundleName);
            return new AssetBundleLoadAssetOperationFull(assetBundleName, assetName, type, loadAll);
        }

        /// <summary>
        /// 场景包加载后开始加载场景; 返回场景的加载操作, 场景包无法加载时返回 null
        /// </summary>
        public static AsyncOperation LoadLevel(string assetBundleName, string levelName, bool isAdditive)
        {
            if (LoadAssetBundle(assetBundleName) == null)
                return null;
            return SceneManager.LoadSceneAsync(levelName, isAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
        }

        public static AssetBundleLoadLevelBaseOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
        {
            LoadAssetBundle(assetBundleName);
            return new AssetBundleLoadLevelBaseOperation(assetBundleName, levelName, isAdditive);
        }

        /// <summary>
        /// 引用减一, 归零时卸载该包及其依赖包的一次引用
        /// </summary>
        public static void UnloadAssetBundle(string assetBundleName, bool unloadAllLoadedObjects)
        {
            string[] dependencies = null;
            m_Dependencies.TryGetValue(assetBundleName, out dependencies);
            // Nothing happens when the bundle is not loaded. Each call removes one reference from
            // every recorded dependency, matching the one each load added, even when the bundle
            // itself stays loaded. For example, two loads of A, which depends on B, add two
            // references to each, and one unload removes one from each.
            if (!UnloadAssetBundleInternal(assetBundleName, unloadAllLoadedObjects) || dependencies == null)
                return;

            foreach (string dependency in dependencies)
            {
                UnloadAssetBundleInternal(dependency, unloadAllLoadedObjects);
            }
            // The dependency list is kept while the bundle is still loaded, so the next unload can
            // remove the dependency references again.
            if (!m_LoadedAssetBundles.ContainsKey(assetBundleName))
                m_Dependencies.Remove(assetBundleName);
        }

        /// <summary>
        /// 卸载全部包, 清空状态
        /// </summary>
        public static void DeleteInstance()
        {
            // Unloads every bundle whatever its reference count, keeping objects already loaded
            // from them.
            foreach (LoadedAssetBundle bundle in m_LoadedAssetBundles.Values)
            {
                bundle.m_AssetBundle.Unload(false);
            }
            m_LoadedAssetBundles.Clear();
            m_DownloadingErrors.Clear();
            m_Dependencies.Clear();
            AssetBundleManifestObject = null;
        }

        // 加载该包及其依赖包, 各记一次引用
        static LoadedAssetBundle LoadAssetBundle(string assetBundleName)
        {
            // Clearing the old error lets a failed bundle be retried.
            m_DownloadingErrors.Remove(assetBundleName);
            // On failure the new error stays recorded and no dependency references are added.
            if (!LoadAssetBundleInternal(assetBundleName))
                return null;

            if (AssetBundleManifestObject != null)
            {
                string[] dependencies = AssetBundleManifestObject.GetAllDependencies(assetBundleName);
                // Dependencies are loaded on every call, so repeat loads of a bundle add repeat
                // references to them. A dependency that fails only gets its error recorded, and
                // the main bundle is still returned.
                if (dependencies.Length > 0)
                {
                    m_Dependencies[assetBundleName] = dependencies;
                    foreach (string dependency in dependencies)
                    {
                        LoadAssetBundleInternal(dependency);
                    }
                }
            }
            return m_LoadedAssetBundles[assetBundleName];
        }

        static bool LoadAssetBundleInternal(string assetBundleName)
        {
            LoadedAssetBundle bundle = null;
            if (m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle))
            {
                // Only a first load opens the file; a repeat load just increments the count.
                bundle.m_ReferencedCount++;
                return true;
            }

            // GetBundleUrl decides the file location; LoadFromFile reads it synchronously and
            // returns null on failure.
            string url = AssetBundleLoader.Instance.GetBundleUrl(assetBundleName);
            AssetBundle assetBundle = AssetBundle.LoadFromFile(url);
            if (assetBundle == null)
            {
                m_DownloadingErrors[assetBundleName] = "Failed to load AssetBundle " + assetBundleName + " from " + url;
                return false;
            }
            m_LoadedAssetBundles.Add(assetBundleName, new LoadedAssetBundle(assetBundle));
            return true;
        }

        static bool UnloadAssetBundleInternal(string assetBundleName, bool unloadAllLoadedObjects)
        {
            LoadedAssetBundle bundle = null;
            if (!m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle))
                return false;

            // Returns true whenever the bundle was loaded, even if it stays loaded, so the caller
            // goes on to the dependencies.
            if (--bundle.m_ReferencedCount == 0)
            {
                bundle.m_AssetBundle.Unload(unloadAllLoadedObjects);
                m_LoadedAssetBundles.Remove(assetBundleName);
            }
            return true;
        }
    }
}
