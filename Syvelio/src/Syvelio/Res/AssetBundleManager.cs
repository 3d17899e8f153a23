/*
 * Holds reference-counted records for asset bundles in three states: loaded, downloading through
 * WWW, and loading locally through an AssetBundleCreateRequest.
 */
using UnityEngine;

namespace Syvelio.Res
{
	public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;
		public int m_ReferencedCount;

		public LoadedAssetBundle(AssetBundle assetBundle)
		{
			m_AssetBundle = assetBundle;
			m_ReferencedCount = 1;
		}
	}

	public class LoadingAssetBundle
	{
		public WWW mWWW;
		public int m_ReferencedCount;

		public LoadingAssetBundle(WWW www)
		{
			mWWW = www;
			m_ReferencedCount = 1;
		}

		/// <summary>
		/// When the record is garbage collected, disposes the WWW if one is still held.
		/// </summary>
		~LoadingAssetBundle()
		{
			if (mWWW != null)
				mWWW.Dispose();
		}
	}

	public class LocalLoadingAssetBundle
	{
		public AssetBundleCreateRequest createRequest;
		public int refCount;

		public LocalLoadingAssetBundle(AssetBundleCreateRequest req)
		{
			createRequest = req;
			// Starts at zero, unlike the other two records.
			refCount = 0;
		}
	}
}
