/*
 * States that drive asset start-up, run in this order: extract, upgrade, initialize, ready.
 * Extract copies the listing file and each file it names from the app package URL into the
 * writable data folder, unless they are all already there. Upgrade passes straight on. Initialize
 * reads the copied listing and registers one Asset per line with the manager. Ready tells the
 * manager to report to its runner. Each transition happens in Execute on a later pulse, after an
 * asynchronous callback started in Enter has set a flag.
 */
using System;
using System.IO;
using UnityEngine;
using TORVITRO.Core;
using TORVITRO.ServiceFramework;
using TORVITRO.ServiceFramework.UnityPlatform;

namespace TORVITRO.Service
{
    class AssetExtractState : State
    {
        /// <summary>
        /// Runs once on entering. The copying is asynchronous, so completion is signalled through
        /// mExtracted rather than by returning.
        /// </summary>
        public override void Enter(StateMachine pStateMachine)
        {
            base.Enter(pStateMachine);

            // Folder for assets from package:
            string aAssetDataFolder = PathUtility.DataFolder + AssetConst.Folder;
            // Extraction is skipped only when the folder holds the listing and every file it names.
            if (Directory.Exists(aAssetDataFolder) && _IsExtracted(aAssetDataFolder))
            {
                this.mExtracted = true;
                Diagnosis.L("Assets have been extracted.");
            }
            else
            {
                Diagnosis.L("Start extracting assets...");
                // Created before any copy so that the listing can be written into it.
                Directory.CreateDirectory(aAssetDataFolder);

                // Extract configuration file
                AssetManager aManager = pStateMachine.Model as AssetManager;
                // The asset files are copied only after the listing is on disk, because its lines
                // say which files to copy.
                this._ExtractFileTask(aManager, AssetConst.ConfigFile, () =>
                {
                    string[] aLines = File.ReadAllLines(aAssetDataFolder + AssetConst.ConfigFile);
                    Diagnosis.L("Configuration file has " + aLines.Length + " assets");
                    int aCompletedFileCount = 0;
                    for (int i = 0; i < aLines.Length; ++i)
                    {
                        // Only the third field is used here.
                        string[] aItems = aLines[i].Split('|');
                        // AssetId: aItems[0]
                        // AssetType: (AssetType)int.Parse(aItems[1])
                        // AssetPath: aItems[2]
                        string aFileName = aItems[2];
                        // The copies run at the same time and may finish in any order, so a shared
                        // counter counts completions instead of relying on order.
                        this._ExtractFileTask(aManager, aFileName, () =>
                        {
                            Diagnosis.L("Asset file: " + aFileName + " has been extracted.");
                            // Set true only by the callback that brings the count up to the number
                            // of lines. With three lines the count goes 1, 2, 3, and only the
                            // third callback gives true.
                            this.mExtracted = ++aCompletedFileCount == aLines.Length;
                        });
                    }
                });
            }
        }

        public override void Execute(StateMachine pStateMachine, float pDelta)
        {
            base.Execute(pStateMachine, pDelta);

            // Polled on every pulse until the copying callbacks have set the flag.
            if (this.mExtracted)
            {
                pStateMachine.ChangeState(new AssetUpgradeState());
            }
        }

        private void _ExtractFileTask(AssetManager pManager, string pFileName, Action pCallback)
        {
            // Reads from the app package URL and writes to the data folder, which later loads read
            // through the data URL.
            string aAssetUrl = PathUtility.ComposeAppUrl(AssetConst.Folder + pFileName);
            Diagnosis.L("Start extract " + aAssetUrl);
            new WWWTask(aAssetUrl).Start().Continue((pTask) =>
            {
                var aWWW = pTask.Result as WWW;
                if (aWWW.error == null)
                {
                    // Writes under the same relative name as the source, creating subfolders in a
                    // path as needed.
                    string aTargetPath = PathUtility.DataFolder + AssetConst.Folder + pFileName;
                    // Writes under the same relative name as the source, creating any subfolders
                    // in the path as needed.
                    Directory.CreateDirectory(Path.GetDirectoryName(aTargetPath));
                    File.WriteAllBytes(aTargetPath, aWWW.bytes);
                }
                else
                {
                    Diagnosis.E("Extract error: " + aWWW.error);
                }
                // Invoked on success and on error alike, so a failed copy still counts toward
                // completion.
                pCallback.Invoke();
                return null;
            });
        }

        /// <summary>
        /// Checks only that the listing and each file it names exist, not their contents.
        /// </summary>
        private static bool _IsExtracted(string pFolder)
        {
            string aConfigPath = pFolder + AssetConst.ConfigFile;
            if (!File.Exists(aConfigPath))
            {
                return false;
            }
            foreach (string aLine in File.ReadAllLines(aConfigPath))
            {
                string[] aItems = aLine.Split('|');
                // Paths are taken from the third field of each line, as in the listing parsing in
                // Enter.
                if (!File.Exists(pFolder + aItems[2]))
                {
                    return false;
                }
            }
            return true;
        }

        private bool mExtracted = false;
    }

    class AssetInitializeState : State
    {
        public override void Enter(StateMachine pStateMachine)
        {
            base.Enter(pStateMachine);

            // The copied listing in the data folder is checked and read, not the packaged one.
            FileInfo aFileInfo = new FileInfo(PathUtility.DataFolder + AssetConst.Folder + AssetConst.ConfigFile);
            if (aFileInfo.Exists)
            {
                AssetManager aManager = pStateMachine.Model as AssetManager;
                new WWWTask(PathUtility.ComposeDataUrl(AssetConst.Folder + AssetConst.ConfigFile)).Start().Continue((pTask) =>
                {
                    var aWWW = pTask.Result as WWW;
                    if (aWWW.error == null)
                    {
                        // The response bytes are read line by line, each line giving one asset.
                        MemoryStream aStream = new MemoryStream(aWWW.bytes);
                        StreamReader aReader = new StreamReader(aStream);
                        while (!aReader.EndOfStream)
                        {
                            string aLine = aReader.ReadLine();
                            Diagnosis.L("Configuration info: " + aLine);

                            string[] aItems = aLine.Split('|');
                            // aItems[0]: AssetId
                            // aItems[1]: AssetType
                            // aItems[2]: AssetPath
                            aManager.AddAsset(new Asset(aManager, aItems[0], (AssetType)int.Parse(aItems[1]), aItems[2]));
                        }

                        // Set only after every line is registered. On a fetch error or a missing
                        // listing it stays false, and the machine stays in this state.
                        this.mInited = true;
                    }
                    else
                    {
                        Diagnosis.E("Load asset configuration file error: " + aWWW.error);
                    }
                    return null;
                });
            }
            else
            {
                Diagnosis.E("Asset configuration file is missing!");
            }
        }

        public override void Execute(StateMachine pStateMachine, float pDelta)
        {
            base.Execute(pStateMachine, pDelta);

            if (this.mInited)
            {
                pStateMachine.ChangeState(new AssetReadyState());
            }
        }

        private bool mInited = false;
    }

    class AssetReadyState : State
    {
        public override void Enter(StateMachine pStateMachine)
        {
            base.Enter(pStateMachine);

            AssetManager aManager = pStateMachine.Model as AssetManager;
            // Reporting happens once, on entering; this state adds no Execute work of its own.
            aManager.Ready();

            Diagnosis.L("Asset Manager is ready.");
        }
    }

    class AssetUpgradeState : State
    {
        /// <summary>
        /// Does no work of its own and moves on to initialize on its first pulse.
        /// </summary>
        public override void Execute(StateMachine pStateMachine, float pDelta)
        {
            base.Execute(pStateMachine, pDelta);
            pStateMachine.ChangeState(new AssetInitializeState());
        }
    }
}
