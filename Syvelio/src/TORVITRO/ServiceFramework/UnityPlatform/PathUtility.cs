using UnityEngine;

namespace TORVITRO.ServiceFramework.UnityPlatform
{
    /// <summary>
    /// Where the services read from: DataFolder is the writable data folder (ends with '/'); the URLs
    /// are for WWW.
    /// </summary>
    public static class PathUtility
    {
        public static string DataFolder
        {
            get { return Application.persistentDataPath + "/"; }
        }

        /// <summary>
        /// URL of a file under DataFolder.
        /// </summary>
        public static string ComposeDataUrl(string pRelativePath)
        {
            return "file://" + DataFolder + pRelativePath;
        }

        /// <summary>
        /// URL of a file shipped in the package's StreamingAssets; on Android that path is already a URL.
        /// </summary>
        public static string ComposeAppUrl(string pRelativePath)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return Application.streamingAssetsPath + "/" + pRelativePath;
            }
            return "file://" + Application.streamingAssetsPath + "/" + pRelativePath;
        }
    }
}
