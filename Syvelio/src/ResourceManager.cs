/*
 * Loads Unity assets from asset bundles stored under "assets/assetbundleres/", and runs the
 * startup resource update check. Sprites and text assets are cached per folder, and every bundle
 * load is counted in assetBundleRefCount so that Clear can unload each bundle as many times as it
 * was requested. CheckUpdate starts CheckVersion, which compares the version.txt shipped with the
 * app against the one in the sandbox and copies the packaged files into the sandbox when needed.
 * SyncLocalResourceWithServer then asks the server only if the remote version is higher, and may
 * download changed files listed in files.txt before reporting the result. Server requests are
 * built from resServerBaseUrl, which stays empty until UpdateResUrl has been called.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System;
using Syvelio.Common;
using Syvelio.Util;
using Syvelio.GameState;
using LuaInterface;
using Logger = Syvelio.Util.Logger;
using Object = UnityEngine.Object;
using Version = Syvelio.Util.Version;
using Syvelio.Res;

public class ResourceManager
{
    /// <summary>
    /// Result of the update check, passed both to the CheckUpdate callback and to
    /// OnCheckUpdateStatusChanged. Error is also reported when a hotpatch download fails.
    /// </summary>
    public enum CheckServerVersionStatus
    {
        Error,
        Latest,
        Update_Hotpatch,
        Update_ReInstall
    }

    /// <summary>
    /// How the sandbox relates to the installed app. Any value other than Latest turns a server
    /// answer of Latest into a reported Update_Hotpatch, because the sandbox contents were just
    /// recopied from the app.
    /// </summary>
    public enum LocalVersionStatus
    {
        FirstInstall,
        UpdateFromApp,
        Latest
    }

    /// <summary>
    /// Raised while copying packaged files ("解压文件中") and while downloading ("更新文件中"). Progress is a
    /// fraction from 0 to 1.
    /// </summary>
    public delegate void CheckUpdateProgressChanged(string title, float progress);
    public event CheckUpdateProgressChanged OnCheckUpdateProgressChanged;
    public delegate void CheckUpdateStatusChanged(CheckServerVersionStatus status);
    public event CheckUpdateStatusChanged OnCheckUpdateStatusChanged;

    /// <summary>
    /// Captured once when the type is initialised; the static file helpers resolve their names
    /// against it.
    /// </summary>
    private static string sandboxPath = Application.persistentDataPath;

    /// <summary>
    /// One line of files.txt in the form "path|md5|size". For example "cfg/item.bytes|abc|1024"
    /// gives filePath "cfg/item.bytes", md5 "abc" and fileSize 1024. Empty fields are removed
    /// before indexing, so all three fields must be present and non-empty, otherwise the indexing
    /// or float.Parse throws.
    /// </summary>
    public class UpdateFileInfo
    {
        public string filePath;
        public string md5;
        public float fileSize;

        public UpdateFileInfo(string content)
        {
            string[] res = content.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
            filePath = res[0];
            md5 = res[1];
            fileSize = float.Parse(res[2]);
        }

        /// <summary>
        /// Two entries count as equal when their md5 strings match. Path and size are not compared.
        /// </summary>
        public bool equal(UpdateFileInfo other)
        {
            return this.md5.Equals(other.md5);
        }
    }

    public static ResourceManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Created eagerly when the type initialises; Instance returns this object.
    /// </summary>
    private static ResourceManager _instance = new ResourceManager();

    /// <summary>
    /// Set by CheckUpdate and invoked once the final status is known. A later CheckUpdate call
    /// replaces it.
    /// </summary>
    private System.Action<CheckServerVersionStatus> checkUpdateFinishCallBack;
    private string localSandboxVersion;
    private string currentVersion;
    private const string VersionDotTxt = "version.txt";
    private const string FilesDotTxt = "files.txt";
    /// <summary>
    /// Raw, untrimmed server files.txt text. It is set only when a hotpatch is detected and is
    /// written to the sandbox by SaveFilesIndex after all downloads succeed.
    /// </summary>
    private string serverFilesContent = null;

    //资源缓存
    private Dictionary<string, Dictionary<string, Sprite>> spriteCache = new Dictionary<string, Dictionary<string, Sprite>>();
    /// <summary>
    /// The text cache, like spriteCache, is keyed by the folder path without the
    /// "assets/assetbundleres/" prefix, then by asset name.
    /// </summary>
    private Dictionary<string, Dictionary<string, TextAsset>> textAssetCache = new Dictionary<string, Dictionary<string, TextAsset>>();

    //记录ref引用
    private Dictionary<string, int> assetBundleRefCount = new Dictionary<string, int>();

    /// <summary>
    /// Base URL for server requests in the form "{root}/{version}/{platform}"; it is empty until
    /// UpdateResUrl runs.
    /// </summary>
    private string resServerBaseUrl = string.Empty;
    /// <summary>
    /// newFileList is filled from the server's files.txt, and localFilesIndex from the sandbox's
    /// files.txt keyed by path. Both are cleared before each server check.
    /// </summary>
    private List<UpdateFileInfo> newFileList = new List<UpdateFileInfo>();
    private Dictionary<string, UpdateFileInfo> localFilesIndex = new Dictionary<string, UpdateFileInfo>();

    public ResourceManager()
    {
    }

    /// <summary>
    /// Loads every sprite from the folder's atlas texture and returns the one named by the last
    /// path segment. For example, "ui/icons/sword" gives folder "ui/icons" and sprite "sword". The
    /// bundle is "assets/assetbundleres/ui.ab" and the asset is
    /// "assets/assetbundleres/ui/icons.png". The path must contain a '/'.
    /// </summary>
    public Object LoadSprite(string spritePath)
    {
        int last = spritePath.LastIndexOf('/');
        string path = spritePath.Substring(0, last);
        string spriteName = spritePath.Substring(last + 1);

        // 取缓存中的图片
        Dictionary<string, Sprite> dic = null;
        // If the folder is already cached, the cached lookup is returned even when it is null. No
        // bundle is loaded and no reference is recorded.
        if (spriteCache.TryGetValue(path, out dic))
        {
            if (dic != null)
            {
                Sprite sprite = null;
                dic.TryGetValue(spriteName, out sprite);
                return sprite;
            }
        }
        else
        {
            // The empty dictionary is registered before loading. If the atlas yields no sprites,
            // later calls for this folder return null from the cache without loading again.
            dic = new Dictionary<string, Sprite>();
            spriteCache[path] = dic;
        }

        path = "assets/assetbundleres/" + path;
        string bundleName = GetBundleName(path.ToLower());
        string assetName = path + ".png";
        // The reference is counted for every load that reaches the loader, so Clear later unloads
        // this bundle once per such call.
        RecordRef(bundleName);
        Object[] sprites = AssetBundleLoader.Instance.LoadAllAsset(bundleName, assetName, false);
        for (int i = 0; i < sprites.Length; i++)
        {
            Sprite sp = sprites[i] as Sprite;
            if (sp != null)
            {
                // Sprites are keyed by their own names; if two share a name, the later one wins.
                dic[sp.name] = sp;
            }
        }
        Sprite tmpSprite = null;
        dic.TryGetValue(spriteName, out tmpSprite);
        return tmpSprite;
    }

    /// <summary>
    /// Finds the material for a sprite atlas by swapping "AtlasRGB" for "AtlasMaterial" in the
    /// path. "ui/AtlasRGB/icons/x" loads "assets/assetbundleres/ui/AtlasMaterial/icons.mat" from
    /// bundle "assets/assetbundleres/ui/atlasmaterial.ab". Results are not cached, and each call
    /// records a reference.
    /// </summary>
    public Material LoadMaterial(string spritePath)
    {
        spritePath = spritePath.Replace("AtlasRGB", "AtlasMaterial");
        int last = spritePath.LastIndexOf('/');
        string path = spritePath.Substring(0, last);
        path = "assets/assetbundleres/" + path;
        string bundleName = GetBundleName(path.ToLower());
        string assetName = path + ".mat";
        RecordRef(bundleName);
        Object obj = AssetBundleLoader.Instance.LoadAsset(bundleName, assetName, false);
        // The `is` test is false for null, so a missing asset and a non-material asset both return
        // null.
        if (obj != null && obj is Material)
        {
            return (Material)obj;
        }
        return null;
    }

    /// <summary>
    /// Loads the prefab and returns a new instance named by the unprefixed path passed in. Returns
    /// null when the prefab is not found.
    /// </summary>
    public GameObject loadGameObject(string assetPath)
    {
        Object asset = loadAsset(assetPath);
        if (asset == null)
        {
            return null;
        }
        GameObject go = Object.Instantiate(asset) as GameObject;
        go.name = assetPath;
        return go;
    }

    /// <summary>
    /// Appends ".prefab" and takes the bundle from the parent folder. "ui/panels/main" loads
    /// "assets/assetbundleres/ui/panels/main.prefab" from "assets/assetbundleres/ui/panels.ab". The
    /// asset name keeps its case; only the bundle name is lowercased.
    /// </summary>
    public Object loadAsset(string assetPath)
    {
        assetPath = "assets/assetbundleres/" + assetPath;
        string bundleName = GetBundleName(assetPath.ToLower());
        string assetName = assetPath + ".prefab";
        RecordRef(bundleName);
        return AssetBundleLoader.Instance.LoadAsset(bundleName, assetName, false);
    }

	/// <summary>
	/// Returns the bytes of a ".bytes" text asset. "cfg/item" gives folder "cfg" and file "item",
	/// bundle "assets/assetbundleres/cfg.ab" and asset "assets/assetbundleres/cfg/item.bytes".
	/// Every text asset the loader returns is cached under the folder, so later files from the same
	/// folder are served from memory.
	/// </summary>
	[NoToLua]
    public byte[] LoadBytes(string assetPath)
    {
        int last = assetPath.LastIndexOf('/');
        string path = assetPath.Substring(0, last);
        string fileName = assetPath.Substring(last + 1);

        assetPath = "assets/assetbundleres/" + assetPath;
        TextAsset textAsset = null;
        // A cached folder without the file returns null without reloading, because
        // GetTextAssetFromCache reports true for any cached folder.
        if (GetTextAssetFromCache(path, fileName, out textAsset))
        {
            if (textAsset != null)
            {
                return textAsset.bytes;
            }
            else
            {
                return null;
            }
        }

        string bundleName = GetBundleName(assetPath.ToLower());
        string assetName = assetPath + ".bytes";
        RecordRef(bundleName);
        Object[] texts = AssetBundleLoader.Instance.LoadAllAsset(bundleName, assetName, true);
        if (texts != null)
        {
            // The cache entry is created only when the loader returned an array. A null result is
            // not cached, so the next call tries the bundle again.
            textAssetCache[path] = new Dictionary<string, TextAsset>();
            Dictionary<string, TextAsset> dic = textAssetCache[path];
            for (int i = 0; i < texts.Length; i++)
            {
                TextAsset ta = texts[i] as TextAsset;
                dic[ta.name] = ta;
                if (fileName == ta.name)
                {
                    textAsset = ta;
                }
            }
            if (textAsset != null)
            {
                return textAsset.bytes;
            }
            else
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns true whenever the folder has a cache entry, even if the file is absent. In that case
    /// textAsset is null, which callers read as a known miss.
    /// </summary>
    private bool GetTextAssetFromCache(string assetPath, string fileName, out TextAsset textAsset)
    {
        textAsset = null;
        Dictionary<string, TextAsset> dic = null;
        if (textAssetCache.TryGetValue(assetPath, out dic) && dic != null)
        {
            dic.TryGetValue(fileName, out textAsset);
            return true;
        }
        return false;
    }

    #region AsyncLoad

    /// <summary>
    /// The asynchronous form of LoadSprite. On a cache hit, callBack runs synchronously with the
    /// cached value, which may be null. Otherwise the folder atlas is loaded asynchronously and
    /// cached when it arrives. Nothing is cached before the load finishes, so overlapping requests
    /// for one folder each start a load and each record a reference.
    /// </summary>
    public void LoadSpriteAsync(string spritePath, LoadSpriteCallBack callBack)
    {
        int last = spritePath.LastIndexOf('/');
        string path = spritePath.Substring(0, last);
        string spriteName = spritePath.Substring(last + 1);

        Sprite sp = null;
        // 取缓存中的图片
        if (GetSpriteFromCache(path, spriteName, out sp))
        {
            if (callBack != null)
            {
                callBack(sp);
            }
        }
        else
        {
            string assetPath = "assets/assetbundleres/" + path;
            string bundleName = GetBundleName(assetPath.ToLower());
            string fileName = assetPath + ".png";
            RecordRef(bundleName);
            AssetBundleLoader.Instance.LoadAllAssetAsync(bundleName, fileName, delegate(Object[] sprites)
            {
                // Any exception thrown while filling the cache or inside callBack is caught and
                // discarded here.
                try
                {
                    // The cache is checked again because another request for the same folder may
                    // have filled it while this load was pending. That keeps the earlier
                    // dictionary instead of replacing it.
                    sp = null;
                    //再从缓存取一次
                    if (GetSpriteFromCache(path, spriteName, out sp))
                    {
                        if (callBack != null)
                        {
                            callBack(sp);
                        }
                    }
                    else
                    {
                        Dictionary<string, Sprite> dic = new Dictionary<string, Sprite>();
                        spriteCache[path] = dic;
                        for (int i = 0; i < sprites.Length; i++)
                        {
                            Sprite spr = sprites[i] as Sprite;
                            if (spr != null)
                            {
                                dic[spr.name] = spr;
                            }
                        }
                        sp = null;
                        dic.TryGetValue(spriteName, out sp);

                        if (callBack != null)
                        {
                            callBack(sp);
                        }
                    }
                    
                }
                catch
                {
                }
            });
        }
    }

    /// <summary>
    /// Same contract as GetTextAssetFromCache: true means the folder is cached, and the sprite may
    /// still be null.
    /// </summary>
    private bool GetSpriteFromCache(string path, string spriteName, out Sprite sprite)
    {
        sprite = null;
        Dictionary<string, Sprite> dic = null;
        if (spriteCache.TryGetValue(path, out dic) && dic != null)
        {
            dic.TryGetValue(spriteName, out sprite);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads the atlas named by the folder path and returns the first sprite whose name matches.
    /// The sprite cache is neither read nor written. A null array or no match calls back with null.
    /// </summary>
    public void LoadSpriteAsync(string path, string spriteName, LoadSpriteCallBack callBack)
    {
        path = "assets/assetbundleres/" + path;
        string bundleName = GetBundleName(path.ToLower());
        string assetName = path + ".png";
        RecordRef(bundleName);
        AssetBundleLoader.Instance.LoadAllAssetAsync(
            bundleName,
            assetName,
            delegate(Object[] array)
            {
                Sprite sprite = null;
                if (array != null)
                {
                    foreach (Object item in array)
                    {
                        Sprite tempSprite = item as Sprite;
                        if (tempSprite != null && tempSprite.name == spriteName)
                        {
                            sprite = tempSprite;
                            break;
                        }
                    }
                }
                if (callBack != null)
                {
                    callBack(sprite);
                }
            }
        );
    }

    /// <summary>
    /// The asynchronous form of LoadMaterial, using the same "AtlasRGB" to "AtlasMaterial" path
    /// swap. Anything that is not a Material is delivered as null.
    /// </summary>
    public void LoadSpriteMaterialAsync(string spritePath, LoadMaterialCallBack callBack)
    {
        spritePath = spritePath.Replace("AtlasRGB", "AtlasMaterial");
        int last = spritePath.LastIndexOf('/');
        string path = spritePath.Substring(0, last);
        path = "assets/assetbundleres/" + path;
        string bundleName = GetBundleName(path.ToLower());
        string assetName = path + ".mat";
        RecordRef(bundleName);
        AssetBundleLoader.Instance.LoadAssetAsync(
            bundleName,
            assetName,
            obj =>
            {
                Material material = obj as Material;
                if (callBack != null)
                {
                    callBack(material);
                }
            },
            false);
    }

    /// <summary>
    /// Loads a prefab without instantiating it. The callback receives the lowercased bundle name
    /// ("....ab") and the extra args unchanged. The destroy flag is passed straight to the loader.
    /// </summary>
    public void LoadGameObjectAsync(string path, LoadGameObjectCallBack3 callBack, bool destroy, params object[] args)
    {
        path = "assets/assetbundleres/" + path;
        string bundleName = GetBundleName(path.ToLower());
        string assetName = path + ".prefab";
        RecordRef(bundleName);
        AssetBundleLoader.Instance.LoadAssetAsync(
            bundleName,
            assetName,
            asset =>
            {
                GameObject gameObject = asset as GameObject;
                if (callBack != null)
                {
                    callBack(gameObject, bundleName, args);
                }
            },
            destroy);
    }

    /// <summary>
    /// Same as the overload above, but the callback receives only the prefab asset.
    /// </summary>
    public void LoadGameObjectAsync(string path, LoadGameObjectCallBack callBack, bool destroy)
    {
        path = "assets/assetbundleres/" + path;
        string bundleName = GetBundleName(path.ToLower());
        string assetName = path + ".prefab";
        RecordRef(bundleName);
        AssetBundleLoader.Instance.LoadAssetAsync(
            bundleName,
            assetName,
            asset =>
            {
                GameObject gameObject = asset as GameObject;
                if (callBack != null)
                {
                    callBack(gameObject);
                }
            },
            destroy);
    }

    /// <summary>
    /// Like LoadGameObjectAsync, but the callback receives a new instance of the prefab. Unlike
    /// loadGameObject, the instance is not renamed.
    /// </summary>
    public void InstantiateGameObjectAsync(string path, LoadGameObjectCallBack callBack, bool destroy)
    {
        path = "assets/assetbundleres/" + path;
        string bundleName = GetBundleName(path.ToLower());
        string assetName = path + ".prefab";
        RecordRef(bundleName);
        AssetBundleLoader.Instance.LoadAssetAsync(
            bundleName,
            assetName,
            asset =>
            {
                GameObject gameObject = Object.Instantiate(asset) as GameObject;
                if (callBack != null)
                {
                    callBack(gameObject);
                }
            },
            destroy);
    }
    
    #endregion

    #region Memory Management

    //将所有的AB都进行cos资源管理器的引用计数卸载，不包含第三方的ab
    public void Clear()
    {
        // The caches are emptied along with the bundles because their assets came from those
        // bundles. Later loads go back to the loader and are counted again.
        UnloadAllBundle();
        spriteCache.Clear();
        textAssetCache.Clear();
    }

    //将所有的AB进行cos资源管理器的引用计数卸载
    private void UnloadAllBundle()
    {
        // Each bundle is unloaded once per recorded load. A bundle requested three times gets
        // three UnloadAssetBundle calls. The counts are then reset to empty.
        foreach (var item in assetBundleRefCount)
        {
            for (int i = 0; i < item.Value; i++)
            {
                AssetBundleManager.UnloadAssetBundle(item.Key, true);
            }
        }
        assetBundleRefCount.Clear();
    }

    /// <summary>
    /// Counts one more load of the bundle, starting at 1 on first use. The name is lowercased so
    /// that different spellings share one count.
    /// </summary>
    private void RecordRef(string assetBundleName)
    {
        int refCount = 0;
        string bundleName = assetBundleName.ToLower();
        if (assetBundleRefCount.TryGetValue(bundleName, out refCount))
        {
            assetBundleRefCount[bundleName] = refCount + 1;
        }
        else
        {
            assetBundleRefCount.Add(bundleName, 1);
        }
    }

    /// <summary>
    /// Drops the last path segment and appends ".ab", accepting either slash. "a/b/c" becomes
    /// "a/b.ab", and a name with no slash, such as "c", becomes "c.ab".
    /// </summary>
    private string GetBundleName(string assetPath)
    {
        string fileName = assetPath;
        int lastSlash = Math.Max(fileName.LastIndexOf("\\"), fileName.LastIndexOf("/"));
        if (lastSlash >= 0)
        {
            fileName = fileName.Substring(0, lastSlash);
        }
        return fileName + ".ab";
    }
    #endregion

    #region Check Update

    // 异步检查更新
    public void CheckUpdate(System.Action<CheckServerVersionStatus> finishCallBack)
    {
        // The check runs as a coroutine, so the result arrives later through finishCallBack and
        // OnCheckUpdateStatusChanged.
        checkUpdateFinishCallBack = finishCallBack;
        //开启本地检查线程
        Root.Instance.StartCoroutineJob(CheckVersion());
    }

   
    /// <summary>
    /// Reads version.txt from the app's streaming assets and from the sandbox. A sandbox read error
    /// means nothing is installed there yet. On first install, or when the sandbox version is older
    /// than the app's, the packaged files are copied into the sandbox before
    /// SyncLocalResourceWithServer runs. Otherwise the sandbox version is kept and the server check
    /// starts at once.
    /// </summary>
    private IEnumerator CheckVersion()
    {
        string versionFile = Globals.AppStreamingAssetsWWW + "/" + VersionDotTxt;
        WWW appVersionWWW = new WWW(versionFile);
        yield return appVersionWWW;
        // The app's version.txt is read without checking its error field.
        string appVersion = appVersionWWW.text.Trim();
        appVersionWWW.Dispose();

        string sandboxVersionFile = Globals.SandboxRootWWW + "/" + VersionDotTxt;
        WWW sandboxWWW = new WWW(sandboxVersionFile);
        yield return sandboxWWW;
        Logger.Log("App Version = " + appVersion + ", Local Sandbox Version = " + sandboxWWW.text);

        if (string.IsNullOrEmpty(sandboxWWW.error))   // 安装过
        {
            Logger.Log("Installed");
            localSandboxVersion = sandboxWWW.text.Trim();
            sandboxWWW.Dispose();
            // True when CompareVersion reports the sandbox version Lower than the app's, meaning
            // the app was reinstalled with newer content.
            if (IsShouldUpdateFromInstall(localSandboxVersion, appVersion))
            {               
                // The sandbox is wiped before the copy so files downloaded for the older version
                // cannot remain beside the newer packaged ones.
                DeleteAllSandboxFiles();
                currentVersion = appVersion;
                VersionManager.Instance.CurrentVersionString = currentVersion;
                Root.Instance.StartCoroutineJob(CopyFilesFromAppToSandbox(Globals.AppStreamingAssetsWWW, delegate ()
                {
                    SyncLocalResourceWithServer(LocalVersionStatus.UpdateFromApp);
                }));               
            }
            else
            {
                currentVersion = localSandboxVersion;
                VersionManager.Instance.CurrentVersionString = currentVersion;
                SyncLocalResourceWithServer(LocalVersionStatus.Latest);
            }
        }
        else
        {
            sandboxWWW.Dispose();
            Logger.Log("First install");
            currentVersion = appVersion;
            VersionManager.Instance.CurrentVersionString = currentVersion;
            Root.Instance.StartCoroutineJob(CopyFilesFromAppToSandbox(Globals.AppStreamingAssetsWWW, delegate ()
            {
                SyncLocalResourceWithServer(LocalVersionStatus.FirstInstall);
            }));
        }
    }

    /// <summary>
    /// Turns the server result into the final status. A Hotpatch result first downloads the changed
    /// files. The saved version advances to ServerVersion only after DownloadFiles reports success;
    /// a failed download is reported as Error. Error and any unknown value are reported as Error.
    /// </summary>
    private void CheckVersionWithServerCallBack(LocalVersionStatus localStatus, CheckServerVersionStatus status)
    {
        switch (status)
        {
            case CheckServerVersionStatus.Latest:
                {
                    if (localStatus == LocalVersionStatus.Latest)
                    {
                        if (checkUpdateFinishCallBack != null)
                        {
                            checkUpdateFinishCallBack(CheckServerVersionStatus.Latest);
                        }
                        if (OnCheckUpdateStatusChanged != null)
                        {
                            OnCheckUpdateStatusChanged(CheckServerVersionStatus.Latest);
                        }
                    }
                    else
                    {
                        if (checkUpdateFinishCallBack != null)
                        {
                            checkUpdateFinishCallBack(CheckServerVersionStatus.Update_Hotpatch);
                        }
                        if (OnCheckUpdateStatusChanged != null)
                        {
                            OnCheckUpdateStatusChanged(CheckServerVersionStatus.Update_Hotpatch);
                        }
                    }
                }
                break;
            case CheckServerVersionStatus.Update_Hotpatch:
                {
                    Root.Instance.StartCoroutineJob(DownloadFiles(delegate (bool result)
                    {
                        if (result)
                        {
                            //本地保存服务器版本号
                            VersionManager.Instance.CurrentVersionString = ServerVersion.ToString();
                            // The version is stored only after every changed file has been
                            // written.
                            VersionManager.Instance.Flush();
                            if (checkUpdateFinishCallBack != null)
                            {
                                checkUpdateFinishCallBack(CheckServerVersionStatus.Update_Hotpatch);
                            }
                            if (OnCheckUpdateStatusChanged != null)
                            {
                                OnCheckUpdateStatusChanged(CheckServerVersionStatus.Update_Hotpatch);
                            }
                        }
                        else
                        {
                            Debug.LogError("CheckVersionWithServerCallBack Update_Hotpatch Error");
                            if (checkUpdateFinishCallBack != null)
                            {
                                checkUpdateFinishCallBack(CheckServerVersionStatus.Error);
                            }
                            if (OnCheckUpdateStatusChanged != null)
                            {
                                OnCheckUpdateStatusChanged(CheckServerVersionStatus.Error);
                            }
                        }                        
                    }));                   
                }
                break;
            case CheckServerVersionStatus.Update_ReInstall:
                if (checkUpdateFinishCallBack != null)
                {
                    checkUpdateFinishCallBack(CheckServerVersionStatus.Update_ReInstall);
                }
                if (OnCheckUpdateStatusChanged != null)
                {
                    OnCheckUpdateStatusChanged(CheckServerVersionStatus.Update_ReInstall);
                }
                break;
            case CheckServerVersionStatus.Error:
            default:
                Debug.LogError("CheckVersionWithServerCallBack Error");
                if (checkUpdateFinishCallBack != null)
                {
                    checkUpdateFinishCallBack(CheckServerVersionStatus.Error);
                }
                if (OnCheckUpdateStatusChanged != null)
                {
                    OnCheckUpdateStatusChanged(CheckServerVersionStatus.Error);
                }
                break;
        }       
    }

    /// <summary>
    /// Compares GameParam's remote version with the local version. If the remote one is not Higher,
    /// the result is Latest without any network request. Otherwise, both file indexes are rebuilt
    /// and the server's version.txt decides the result.
    /// </summary>
    private void SyncLocalResourceWithServer(LocalVersionStatus localStatus)
    {
        Version localVersion = VersionManager.Instance.CurrentVersion;
        Version netWorkVersion = GameParam.Instance.RemoteVersion;
        Debug.LogFormat("CurrentVersion {0}, RemoteVersion {1}", localVersion, netWorkVersion);

        // 检查线上更新
        if (netWorkVersion.CompareWith(localVersion) != Version.VersionState.Higher)
        {
            // 远端配置版本号没有升级
            CheckVersionWithServerCallBack(localStatus, CheckServerVersionStatus.Latest);
        }
        else
        {
            // Cleared first because ParseFileList appends to newFileList; a repeated check would
            // otherwise download entries twice.
            localFilesIndex.Clear();
            newFileList.Clear();
            CollectLocalFileIndex();
            Root.Instance.StartCoroutineJob(GetServerVersion( delegate(CheckServerVersionStatus serverStatus)
            {
                CheckVersionWithServerCallBack(localStatus, serverStatus);
            }));
        }
    }

    /// <summary>
    /// Fills localFilesIndex from the sandbox's files.txt, one entry per line, with later duplicate
    /// paths replacing earlier ones. If the file is missing or a line fails to parse, the exception
    /// is caught and the index keeps only the lines read so far. Server files missing from the
    /// index are then treated as new.
    /// </summary>
    private void CollectLocalFileIndex()
    {
        string fileContent = null;
        try
        {
            fileContent = File.ReadAllText(Application.persistentDataPath + "/" + FilesDotTxt);
            string[] strArray = fileContent.Split(new string[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < strArray.Length; i++)
            {
                UpdateFileInfo info = new UpdateFileInfo(strArray[i]);
                localFilesIndex[info.filePath] = info;
            }

        }
        catch
        {
            Debug.Log("没有找到文件 files.txt");
        }
    }

    /// <summary>
    /// Set by GetServerVersion from the server's version.txt. After a successful hotpatch it
    /// becomes the saved local version.
    /// </summary>
    public Version ServerVersion { get; private set; }

    /// <summary>
    /// Builds the server base URL from the selected resource server root, the remote version's
    /// number string and the platform name. This must run before any GetFileRequest call.
    /// </summary>
    public void UpdateResUrl()
    {
        var selectedResServer = TSingleton<ServerEntryManager>.Instance.SelectedResServer;
        string resRootPath = selectedResServer.rootUrl;
        string versionStr = GameParam.Instance.RemoteVersion.ToNumberString();
        resServerBaseUrl = string.Format("{0}/{1}/{2}", resRootPath, versionStr, CommonUtil.GetPlatformName());
        Debug.Log("resServerBaseUrl: " + resServerBaseUrl);
    }

    /// <summary>
    /// Compares the local version with the server's version.txt, field by field. Main is checked
    /// first, then Sub: a higher local value gives Latest, and a lower one gives Update_ReInstall.
    /// When Main and Sub are equal, only a lower local Mini leads to Hotpatch, after the server's
    /// files.txt is fetched and parsed. For example, local 1.2.3 against server 1.2.5 is Hotpatch,
    /// against 1.3.0 it is ReInstall, and against 1.2.3 it is Latest.
    /// </summary>
    private IEnumerator GetServerVersion(System.Action<CheckServerVersionStatus> callBack)
    {
        WWW www = GetFileRequest(VersionDotTxt);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogErrorFormat("GetServerVersion Version Req Error:{0}", www.error);
            www.Dispose();
            callBack(CheckServerVersionStatus.Error);
            yield break;
        }
        if (!www.isDone)
        {
            yield return www;
        }

        ServerVersion = new Version(www.text.Trim());
        www.Dispose();
        Debug.LogFormat("GetServerVersion Server Version = " + ServerVersion.ToString());
        if (VersionManager.Instance.CurrentVersion.MainVersion > ServerVersion.MainVersion)
        {
            callBack(CheckServerVersionStatus.Latest);
        }
        else if (VersionManager.Instance.CurrentVersion.MainVersion < ServerVersion.MainVersion)
        {
            callBack(CheckServerVersionStatus.Update_ReInstall);
        }
        else
        {
            if (VersionManager.Instance.CurrentVersion.SubVersion > ServerVersion.SubVersion)
            {
                callBack(CheckServerVersionStatus.Latest);
            }
            else if (VersionManager.Instance.CurrentVersion.SubVersion < ServerVersion.SubVersion)
            {
                callBack(CheckServerVersionStatus.Update_ReInstall);
            }
            else
            {
                if (VersionManager.Instance.CurrentVersion.MiniVersion < ServerVersion.MiniVersion)
                {
                    WWW newFilewww = GetFileRequest(FilesDotTxt);
                    yield return newFilewww;
                    if (newFilewww.error != null)
                    {
                        Debug.LogErrorFormat("GetServerVersion Files Req Error:{0}", newFilewww.error);
                        newFilewww.Dispose();
                        callBack(CheckServerVersionStatus.Error);
                        yield break;
                    }
                    // The raw text is kept for SaveFilesIndex, while the trimmed text is parsed
                    // into newFileList.
                    serverFilesContent = newFilewww.text;
                    ParseFileList(newFilewww.text.Trim());                    
                    newFilewww.Dispose();
                    callBack(CheckServerVersionStatus.Update_Hotpatch);
                }
                else
                {
                    callBack(CheckServerVersionStatus.Latest);
                }
            }
        }
    }

    /// <summary>
    /// Appends one UpdateFileInfo per non-empty line. A files.txt entry with md5 "0" is added at
    /// the end so the index file itself goes through the download loop. It is fetched when the
    /// local index has no files.txt line, or has one whose md5 is not "0".
    /// </summary>
    private void ParseFileList(string fileList)
    {
        string[] fileArray = fileList.Split(new string[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < fileArray.Length; i++)
        {
            UpdateFileInfo fileInfo = new UpdateFileInfo(fileArray[i]);
            newFileList.Add(fileInfo);
        }

        newFileList.Add(new UpdateFileInfo("files.txt|0|0"));
    }

    /// <summary>
    /// Downloads each entry that IsFileNeedUpdate selects, one at a time, and writes it under the
    /// sandbox. A request error or a write exception calls back false and stops at once; files
    /// already written stay in place. A path that resolves outside the sandbox is logged and
    /// skipped without failing. Only a complete pass saves the new index and calls back true.
    /// </summary>
    private IEnumerator DownloadFiles(System.Action<bool> callBack)
    {
        Debug.Log("DownloadFiles Begin");
        for (int i = 0; i < newFileList.Count; i++)
        {
            UpdateFileInfo fileInfo = newFileList[i];
            if (!IsFileNeedUpdate(fileInfo))
            {
                continue;
            }
            WWW www = GetFileRequest(fileInfo.filePath);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogErrorFormat("DownloadFiles:{0}, Error {1}", fileInfo.filePath, www.error);
                www.Dispose();
                callBack(false);
                yield break;
            }
            if (!www.isDone)
            {
                yield return www;
            }
            try
            {
                string path = Application.persistentDataPath + "/" + fileInfo.filePath;
                // Full-path resolution collapses ".." segments, so an entry such as "../x" is
                // rejected here.
                if (!IsPathInsideSandbox(path))
                {
                    Debug.LogErrorFormat("DownloadFiles invalid path:{0}", fileInfo.filePath);
                }
                else
                {
                    string parentPath = Path.GetDirectoryName(path);
                    if (!Directory.Exists(parentPath))
                    {
                        Directory.CreateDirectory(parentPath);
                    }
                    // File.Delete does nothing when the file does not exist, so new files pass
                    // through this step.
                    File.Delete(path);
                    File.WriteAllBytes(path, www.bytes);
                    Debug.LogFormat("DownloadFiles file:{0} length:{1}", fileInfo.filePath, www.bytes.Length);
                }
            }
            catch
            {
                Debug.LogError(" Error while copy file from server ");
                callBack(false);
                yield break;
            }
            finally
            {
                www.Dispose();
            }

            // Progress is i / Count and is raised only for entries that reached this point. With 4
            // entries it goes 0, 0.25, 0.5, 0.75; the final callback, not an event, marks
            // completion.
            if (OnCheckUpdateProgressChanged != null)
            {
                OnCheckUpdateProgressChanged("更新文件中", (float)(i) / (float)newFileList.Count);
            }
        }
        Debug.Log("DownloadFiles End");
        SaveFilesIndex();
        callBack(true);
    }
    
    // 拷贝文件
    private IEnumerator CopyFilesFromAppToSandbox(string streamPath, System.Action completeCallBack)
    {
        // Reads the streamPath.txt manifest, where each line is "path|flag". Flag 1 copies a file
        // and flag 0 creates a directory. Paths must start with '/' because they are appended
        // directly to both roots: "/lua/main.lua|1" copies streamPath + "/lua/main.lua" to
        // persistentDataPath + "/lua/main.lua". Directory lines must come before the files inside
        // them, because WriteAllBytes does not create folders.
        WWW streamWWW = new WWW(streamPath + "/streamPath.txt");
        yield return streamWWW;
        Debug.Log("steramPath = " + streamPath);
        Debug.Log(" text = " + streamWWW.text.Length);
        string[] content = streamWWW.text.Split(new string[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        streamWWW.Dispose();
        Debug.Log("content = " + content);
        Debug.Log("PersistentPath = " + Application.persistentDataPath);
        float total = content.Length;
        float count = 0;
        foreach (string item in content)
        {
            // Lines starting with "/assets" or "/Audio" are not copied, but still count toward the
            // total, so progress can still reach 1.
            if (item.StartsWith("/assets") || item.StartsWith("/Audio"))
            {
                count++;               
            }
            else
            {
                string file = item.Trim();
                int fileFlag = int.Parse(file.Split('|')[1]);
                
                file = file.Split('|')[0]; 
               
                Debug.Log(streamPath);
                file = file.Trim();
                if (fileFlag == 1)
                {
                    streamWWW = new WWW(streamPath + file);
                    yield return streamWWW;
                    Debug.Log("path = " + Application.persistentDataPath + file + " bytes = " + streamWWW.bytes.Length);
                    File.WriteAllBytes(Application.persistentDataPath + file, streamWWW.bytes);
                    streamWWW.Dispose();
                }
                else if (fileFlag == 0)
                {
                    // 创建目录
                    Debug.Log("Create dir " + Application.persistentDataPath + file);
                    Directory.CreateDirectory(Application.persistentDataPath + file);

                }
                else
                {
                    Debug.LogError("既不是文件夹也不是文件 路径为");
                }
                count++;

                if (OnCheckUpdateProgressChanged != null)
                {
                    // Progress counts all processed lines against the manifest length. With 10
                    // lines, the fourth copied entry reports 0.4.
                    OnCheckUpdateProgressChanged("解压文件中", count / total);
                }
            }
        }
        // Called once, after every manifest line has been processed.
        completeCallBack();
    }

    #endregion

    #region File Opertion
   
    
	/// <summary>
	/// Checks for a file relative to the sandbox root.
	/// </summary>
	[NoToLua]
    public static bool IsFileExist(string fileName)
    {
        string filePath = sandboxPath + "/" + fileName;
        return File.Exists(filePath);
    }

	/// <summary>
	/// Returns the file's text, or an empty string when reading fails; the exception is only
	/// logged.
	/// </summary>
	[NoToLua]
    public static string ReadFileContent(string fileName)
    {
        string retStr = string.Empty;
        try
        {
            retStr = File.ReadAllText(sandboxPath + "/" + fileName);
        }
        catch (System.Exception ex)
        {
            Debug.Log("ResourceManager.ReadFileContent " + ex.ToString());
        }
        return retStr;
    }

	/// <summary>
	/// Returns the file's bytes, or null when reading fails; the exception is only logged.
	/// </summary>
	[NoToLua]
    public static byte[] ReadFileAllBytes(string fileName)
    {
        byte[] retBytes = null;
        try
        {
            retBytes = File.ReadAllBytes(sandboxPath + "/" + fileName);
        }
        catch (System.Exception ex)
        {
            Debug.Log("ResourceManager.ReadFileAllBytes " + ex.ToString());
        }
        return retBytes;
    }

	/// <summary>
	/// FileMode.Truncate needs the file to exist already, so writing a new name throws
	/// FileNotFoundException instead of creating it.
	/// </summary>
	[NoToLua]
    public static void WriteFile(string fileName, string content)
    {
        var fileStream = new FileStream(sandboxPath + "/" + fileName, FileMode.Truncate);
        StreamWriter writer = new StreamWriter(fileStream);
        writer.Write(content);
        writer.Close();
        fileStream.Close();
    }

    /// <summary>
    /// Wraps whatever ReadFileAllBytes returned, which is null when the read failed.
    /// </summary>
    public static LuaByteBuffer ReadLuaBufferFile(string fileName)
    {
        byte[] luaBytes = ResourceManager.ReadFileAllBytes(fileName);
        return new LuaByteBuffer(luaBytes);
    }

    #endregion

    #region Private Method

    // 创建文件GetRequest
    private WWW GetFileRequest(string fileName)
    {
        // The time since startup is appended as a query string so every request URL differs. With
        // base B, the request becomes "B/version.txt?12.5", which avoids reusing a cached
        // response.
        string realPath = string.Format("{0}/{1}?{2}", resServerBaseUrl, fileName, Time.realtimeSinceStartup.ToString());
        Logger.Log("GetFileRequest path = " + realPath);
        return new WWW(realPath);
    }

    // 判断路径是否位于沙盒目录内
    private static bool IsPathInsideSandbox(string path)
    {
        // The root gets exactly one trailing separator so that a sibling folder sharing the prefix
        // does not match. With root "/data/app", "/data/app/x" passes and "/data/app2/x" does not.
        string root = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(path);
        return fullPath.StartsWith(root, StringComparison.Ordinal);
    }

    //保存文件索引文件
    private void SaveFilesIndex()
    {
        // The local index is replaced with the server's files.txt so that the next check compares
        // against the files just downloaded.
        string path = Application.persistentDataPath + "/" + FilesDotTxt;
        File.WriteAllText(path, serverFilesContent);
    }

    private bool IsShouldUpdateFromInstall(string oldVersion, string appVersion)
    {
        return VersionManager.CompareVersion(oldVersion, appVersion) == Version.VersionState.Lower;
    }

    /// <summary>
    /// Deletes every top-level file in the sandbox and every subdirectory, recursively, leaving the
    /// empty root.
    /// </summary>
    private void DeleteAllSandboxFiles()
    {
        DirectoryInfo sandboxDir = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] fileInfos = sandboxDir.GetFiles();

        for (int i = 0; i < fileInfos.Length; i++)
        {
            fileInfos[i].Delete();
        }

        DirectoryInfo[] dirInfos = sandboxDir.GetDirectories();
        for (int i = 0; i < dirInfos.Length; i++)
        {
            dirInfos[i].Delete(true);
        }
    }
    
    /// <summary>
    /// A path missing from the local index always needs downloading. An indexed "version.txt" is
    /// never downloaded again. Any other indexed path is downloaded only when its md5 differs.
    /// </summary>
    public bool IsFileNeedUpdate(UpdateFileInfo info)
    {
        if (!localFilesIndex.ContainsKey(info.filePath))
        {
            return true;
        }
        else
        {
            if (info.filePath == VersionDotTxt)
            {
                return false;
            }
            UpdateFileInfo localFileInfo = localFilesIndex[info.filePath];
            return !localFileInfo.equal(info);
        }
    }

   
    #endregion
}
