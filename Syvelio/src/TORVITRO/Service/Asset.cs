/*
 * Holds one entry from the asset listing (its id, type and path) and loads its content on demand.
 * Load builds a data-folder URL from the path and fetches it through a WWWTask. It then converts
 * the response by asset type into text, a texture, an audio clip, bytes or an object taken from an
 * asset bundle. The converted value is kept, so later Load calls return it at once in a completed
 * task. A failed fetch or conversion leaves it null, so the next call fetches again.
 */
using System;
using UnityEngine;
using TORVITRO.Core;
using GG.ServiceFramework;
using TORVITRO.ServiceFramework.UnityPlatform;

namespace TORVITRO.Service
{
    /// <summary>
    /// The numeric values are the ones parsed from the second field of each listing line, so they
    /// must stay in step with that file.
    /// </summary>
    enum AssetType : int
    {
        UNKNOWN = -1,
        TEXT = 0,
        TEXTURE = 1,
        AUDIO = 2,
        BYTES = 3,
        ASSETBUNDLE = 4
    }

    class Asset : DisposableBase
    {
        /// <summary>
        /// Only stores the values; nothing is fetched until Load is called.
        /// </summary>
        public Asset(AssetManager pManager, string pId, AssetType pType, string pPath)
            : base()
        {
            this.mManager = pManager;
            this.mId = pId;
            this.mType = pType;
            this.mPath = pPath;

            this.mData = null;
        }

        // Load asset
        public Task Load()
        {
            // A cached result skips the request. A null result is never cached, so after an
            // earlier failure or an unknown type a new fetch is made.
            if (mData != null)
            {
                return new CompletedTask(mData);
            }

            // Load asset:
            string aAssetUrl = PathUtility.ComposeDataUrl(AssetConst.Folder + this.mPath);
            // The continuation's return value becomes the task result, which callers read as the
            // loaded asset or null.
            return new WWWTask(aAssetUrl).Start().Continue((pTask) =>
            {
                var aWWW = pTask.Result as WWW;
                if (aWWW.error == null)
                {
                    // UNKNOWN and any value outside the enum match no case, so mData is left as it
                    // was.
                    switch (this.mType)
                    {
                        case AssetType.TEXT:
                            this.mData = aWWW.text;
                            break;

                        case AssetType.TEXTURE:
                            this.mData = aWWW.texture;
                            break;

                        case AssetType.AUDIO:
                            this.mData = aWWW.audioClip;
                            break;

                        case AssetType.BYTES:
                            this.mData = aWWW.bytes;
                            break;

                        case AssetType.ASSETBUNDLE:
                            var aAssetBundle = aWWW.assetBundle;
                            if (aAssetBundle == null)
                            {
                                Diagnosis.E("Did you use incorrect asset type since WWW.assetBundle is null!");
                            }
                            else
                            {
                                // The bundle is searched by the asset id, not the path; the path
                                // only locates the bundle file.
                                if (aAssetBundle.Contains(this.mId))
                                {
                                    this.mData = aAssetBundle.LoadAsset(this.mId);
                                }
                                else
                                {
                                    // On a miss, every name in the bundle is logged so the id can
                                    // be compared against them.
                                    string[] aAssetNames = aAssetBundle.GetAllAssetNames();
                                    Diagnosis.E("Can't find " + this.mId + " in following assets:");
                                    for (int i = 0; i < aAssetNames.Length; ++i)
                                    {
                                        Diagnosis.E("    " + aAssetNames[i]);
                                    }
                                }
                            }
                            break;
                    }
                }
                else
                {
                    Diagnosis.E("Load asset error: " + aWWW.error);
                }

                // Returned on success and failure alike; the failure paths do not assign mData.
                return this.mData;
            });
        }

        // Getters
        public string Id { get { return this.mId; } }
        public AssetType Type { get { return this.mType; } }
        public string Path { get { return this.mPath; } }

        /// <summary>
        /// Coroutine form of the fetch: it yields the WWW until Unity resumes it, then passes the
        /// finished request to the callback.
        /// </summary>
        private System.Collections.IEnumerator _LoadAsset(Action<WWW> pCallback)
        {
            string aAssetUrl = PathUtility.ComposeDataUrl(AssetConst.Folder + this.mPath);
            var aWWW = new WWW(aAssetUrl);
            yield return aWWW;
            if (aWWW.isDone)
            {
                pCallback.Invoke(aWWW);
            }
        }

        private AssetManager mManager = null;
        private string mId = "";
        private AssetType mType = AssetType.UNKNOWN;
        private string mPath = "";
        /// <summary>
        /// Cache of the converted content; its runtime type depends on mType.
        /// </summary>
        private object mData = null;
    }
}
