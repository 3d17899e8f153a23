/*
 * Service that owns a state machine, which prepares assets, and a table of assets keyed by id. Run
 * stores the runner and starts the machine in the extract state. The host's Pulse calls then
 * advance the machine until the states have registered every listed asset through AddAsset and
 * reported readiness through Ready. Load looks an id up in the table and forwards to that asset's
 * own Load.
 */
using System.Collections.Generic;
using TORVITRO.Core;
using GG.ServiceFramework;
using TORVITRO.ServiceFramework.UnityPlatform;

namespace TORVITRO.Service
{
    public class AssetManager : DisposableBase, IAssetManager
    {
        public override void Dispose()
        {
            this.mController.Dispose();
            this.mController = null;

            this.mRunner = null;

            base.Dispose();
        }

        public void Run(IServiceRunner pRunner)
        {
            this.mRunner = pRunner;
            
            // Enter extracting assets state:
            this.mController = new StateMachine(this);
            this.mController.ChangeState(new AssetExtractState());
        }

        /// <summary>
        /// Pulse before Run does nothing, since the controller is still null.
        /// </summary>
        public void Pulse(float pDelta)
        {
            if (this.mController != null)
            {
                this.mController.Pulse(pDelta);
            }
        }

        public void Terminate()
        {
            this.Dispose();
        }

        public string Id { get { return "com.norravel.ggservice.assetmanager"; } }

        /// <summary>
        /// Until the initialize state has registered assets, every id misses here; a miss logs an
        /// error and returns a new Task.
        /// </summary>
        public Task Load(string pId)
        {
            if (mAssets.ContainsKey(pId))
            {
                Asset aAsset = mAssets[pId];
                return aAsset.Load();
            }
            else
            {
                Diagnosis.E("Asset manager does not have asset: " + pId);
                return new Task();
            }
        }

        // Internals
        internal void AddAsset(Asset pAsset)
        {
            // A repeated id replaces the earlier asset, so the last listing line for an id wins.
            if (mAssets.ContainsKey(pAsset.Id))
            {
                mAssets[pAsset.Id] = pAsset;
            }
            else
            {
                mAssets.Add(pAsset.Id, pAsset);
            }
        }

        /// <summary>
        /// Needs Run to have set the runner first.
        /// </summary>
        internal void Ready()
        {
            this.mRunner.Ready();
        }

        // Properties:
        private IServiceRunner mRunner = null;
        private Dictionary<string, Asset> mAssets = new Dictionary<string, Asset>();
        private StateMachine mController = null;
    }
}
