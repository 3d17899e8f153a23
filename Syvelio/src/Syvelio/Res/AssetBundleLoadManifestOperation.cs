/*
 * Loads the AssetBundleManifest through the regular asset-loading operation and, once the request
 * is done, stores it in AssetBundleManager.AssetBundleManifestObject.
 */
using UnityEngine;

namespace Syvelio.Res
{
    public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
    {
        public AssetBundleLoadManifestOperation(string bundleName, string assetName, System.Type type)
            : base(bundleName, assetName, type)
        {
        }

        /// <summary>
        /// Returns true while the load is still running and false once the manifest has been
        /// stored.
        /// </summary>
        public override bool Update()
        {
            base.Update();
            if (m_Request != null && m_Request.isDone)
            {
                AssetBundleManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
                return false;
            }

            return true;
        }
    }
}
