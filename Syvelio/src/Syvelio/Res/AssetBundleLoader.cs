/*
 * Provides a long-lived entry point for loading Unity asset bundles and hands the bundle
 * bookkeeping to the static AssetBundleManager. Call InitializeAssetBundleManifest first. It picks
 * a folder for the running platform and runs the manager's manifest operation as a coroutine.
 * Synchronous loads return their result at once. Asynchronous loads first try a bundle that is
 * already loaded, start a coroutine only when that misses, and report results through callbacks.
 * Asset loads add the .ab extension to a bundle name that lacks it, and scene loads always read
 * from the one scene bundle path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Syvelio.Common;
using Syvelio.GameState;
using UnityEngine;
using UnityEngine.Networking;
namespace Syvelio.Res
{
    /// <summary>
    /// assetbundle加载管理
    /// </summary>
    public class AssetBundleLoader : MonoBehaviour
    {
        /// <summary>
        /// Folder name that GetBundleUrl puts in front of a bundle name when it builds a file path.
        /// </summary>
        private const string AssetBundlesPath = "assets";
        public const string AssetBundleResPath = "assets/assetbundleres/";
        /// <summary>
        /// Every scene load, synchronous or not, reads from this one bundle, and the path is
        /// lowercased before it is handed on.
        /// </summary>
        private const string SceneAssetBundlePath = "assets/assetbundleres/scene.ab";
        public const string AssetBundleExt = ".ab";

        #region instance
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so Instance is null before the component wakes
        /// and after it is destroyed.
        /// </summary>
        private static AssetBundleLoader instance = null;

        public static AssetBundleLoader Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        void Awake ()
		{
			// When a second loader wakes, it destroys the older loader's object at once, so only
			// the newest instance survives and is kept across scene loads.
			if (instance != null && instance != this)
			{
				DestroyImmediate(instance.gameObject);
				instance = null;
			}

			instance = this;
			DontDestroyOnLoad(gameObject);
			Transform parent = TSingletonMono<Root>.Instance.CachedTransform;
        }

		void OnDestroy() 
		{
			instance = null;
		}

        /// <summary>
        /// 初始化AssetBundleManifest
        /// </summary>
        /// <param name="finishCallBack">Finish call back.</param>
        public void InitializeAssetBundleManifest(Action finishCallBack)
        {
            // Runs as a coroutine on this component, so the callback fires only after the manifest
            // request finishes, which may be frames later.
            StartCoroutine(Initialize(finishCallBack));
        }

        protected IEnumerator Initialize(Action finishCallBack)
        {
            // Platforms not listed, such as the editor, get a null folder name, which is passed on
            // unchanged.
            string platformFolderForAssetBundles = GetPlatformFolderForAssetBundles(Application.platform);
            AssetBundleLoadManifestOperation request = AssetBundleManager.Initialize(platformFolderForAssetBundles);
            // When the manager returns no request, the callback still runs straight away.
            if (request != null)
                yield return StartCoroutine(request);

            if (finishCallBack != null)
                finishCallBack();
        }

        private static string GetPlatformFolderForAssetBundles(RuntimePlatform platform)
        {
            switch (platform)
            {
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                    return "iOS";
                case RuntimePlatform.WindowsPlayer:
                    return "Windows";
                case RuntimePlatform.OSXPlayer:
                    return "OSX";
                default:
                    return null;
            }
        }
        #region 同步方式加载
        /// <summary>
        /// 从ab包中获得资源(同步)
        /// </summary>
        /// <param name="assetBundleName">Asset bundle name.</param>
        /// <param name="assetName">Asset name.</param>
        public UnityEngine.Object LoadAsset(string assetBundleName, string assetName, bool destroy = false)
        {
            // Adds the extension only when it is missing, so "ui/main" and "ui/main.ab" both
            // become "ui/main.ab".
            if (!assetBundleName.EndsWith(AssetBundleExt))
            {
                assetBundleName += AssetBundleExt;
            }
            UnityEngine.Object asset = AssetBundleManager.LoadAsset(assetBundleName, assetName);
            // With destroy set, the bundle is released through the manager right after the asset
            // has been taken from it.
            if (destroy == true)
            {
                AssetBundleManager.UnloadAssetBundle(assetBundleName, false);
            }
            return asset;
        }

        public UnityEngine.Object[] LoadAllAsset(string assetBundleName, string assetName, bool destroy = false)
        {
            if (!assetBundleName.EndsWith(AssetBundleExt))
            {
                assetBundleName += AssetBundleExt;
            }
            UnityEngine.Object[] asset = AssetBundleManager.LoadAllAsset(assetBundleName, assetName);
            if (destroy == true)
            {
                AssetBundleManager.UnloadAssetBundle(assetBundleName, false);
            }
            return asset;
        }

		public void LoadLevelAsset(string levelName, LoadSceneCallBack fn = null, bool additive = false)
		{
			string assetBundleName = SceneAssetBundlePath;
			// The callback gets the manager's AsyncOperation directly, within this call.
			AsyncOperation asynOp = AssetBundleManager.LoadLevel(assetBundleName.ToLower(), levelName, additive);
            if (fn != null)
				fn (asynOp);
		}

        /// <summary>
        /// 获得ab包中地址url
        /// </summary>
        /// <returns>The bundle url.</returns>
        /// <param name="assetBundleName">Asset bundle name.</param>
        public string GetBundleUrl(string assetBundleName)
        {
            string assetBundleUrl = string.Empty;
            
			// Looks in the sandbox data folder first; for "ui.ab" the path is
			// SandboxLocalData/assets/ui.ab.
			string path = System.IO.Path.Combine(AssetBundlesPath, assetBundleName);
            assetBundleUrl = System.IO.Path.Combine(Globals.SandboxLocalData, path);
            // If no file exists there, the URL falls back to a path under Application.dataPath,
            // built by putting the folder in front again. The method returns a path whether or not
            // that file exists.
            if (!System.IO.File.Exists(assetBundleUrl))
            {
                path = System.IO.Path.Combine(AssetBundlesPath, path);
                assetBundleUrl = System.IO.Path.Combine(Application.dataPath, path);
            }
            return assetBundleUrl;
        }
        #endregion

        #region 异步方式加载
        public void LoadAssetAsync(string assetBundleName, string assetName, LoadAssetCallBack fn, bool destroy = false)
        {
            if (!assetBundleName.EndsWith(AssetBundleExt))
            {
                assetBundleName += AssetBundleExt;
            }
            // Fast path: if the bundle is already loaded, the callback runs synchronously, before
            // this method returns.
            UnityEngine.Object asset = AssetBundleManager.LoadAssetFromLoadedBundle(assetBundleName, assetName);
            if (asset != null)
            {
                fn(asset);
                if (destroy == true)
                {
                    AssetBundleManager.UnloadAssetBundle(assetBundleName, false);
                }
                return;
            }
                
            // Otherwise the coroutine runs the callback later, with the name already carrying the
            // extension.
            StartCoroutine(OnLoadAssetAsync(assetBundleName, assetName, fn, destroy));
        }

        IEnumerator OnLoadAssetAsync(string assetBundleName, string assetName, LoadAssetCallBack fn, bool destroy)
        {
            // The final false asks for a single asset; OnLoadAllAssetAsync passes true to get all
            // of them.
            AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, typeof(UnityEngine.Object), false);

            // A null request ends the coroutine without calling fn, so the caller hears nothing
            // back in that case.
            if (request == null)
                yield break;

            yield return StartCoroutine(request);

            UnityEngine.Object obj = request.GetAsset<UnityEngine.Object>();
            fn(obj);
            if (destroy == true)
            {
                AssetBundleManager.UnloadAssetBundle(assetBundleName, false);
            }
        }

        /// <summary>
        /// Unlike LoadAssetAsync, this has no destroy option, so the bundle stays loaded on both
        /// paths.
        /// </summary>
        public void LoadAllAssetAsync(string assetBundleName, string assetName, LoadAllAssetCallBack fn)
        {
            if (!assetBundleName.EndsWith(AssetBundleExt))
            {
                assetBundleName += AssetBundleExt;
            }

            UnityEngine.Object[] asset = AssetBundleManager.LoadAllAssetFromLoadedBundle(assetBundleName, assetName);
            if (asset != null)
            {
                fn(asset);
                return;
            }

            StartCoroutine(OnLoadAllAssetAsync(assetBundleName, assetName, fn));
        }

        IEnumerator OnLoadAllAssetAsync(string assetBundleName, string assetName, LoadAllAssetCallBack fn)
        {
            AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, typeof(UnityEngine.Object), true);

            if (request == null)
                yield break;

            yield return StartCoroutine(request);

            UnityEngine.Object[] obj = request.GetAllAsset<UnityEngine.Object>();
            fn(obj);
        }

		// level 作为异步场景加载单独处理
		public void LoadLevelAssetAsync(string levelName, LoadSceneCallBack fn = null, bool additive = false)
		{
			string assetBundleName = SceneAssetBundlePath;
			// Always starts a coroutine, even when the scene bundle is already loaded.
			StartCoroutine (OnLoadLevelAssetAsync (assetBundleName.ToLower (), levelName, fn, additive));
		}

		IEnumerator OnLoadLevelAssetAsync(string assetBundleName, string levelName, LoadSceneCallBack fn, bool additive)
		{
			AssetBundleLoadLevelBaseOperation request = AssetBundleManager.LoadLevelAsync(assetBundleName, levelName, additive);

			if (request == null)
				yield break;

			yield return StartCoroutine(request);

			// Here fn is optional, unlike in the asset loaders. It receives the level operation's
			// AsyncOperation once the request coroutine has finished.
			if (fn != null)
			{
				AsyncOperation asyn = null;
				if (request != null)
					asyn = request.LoadLevelAsyncOp;
				fn(asyn);
			}
		}
		#endregion
	}
}
