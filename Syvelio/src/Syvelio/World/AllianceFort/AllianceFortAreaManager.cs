/*
 * Keeps every alliance fort area by UID, creates or refreshes areas from incoming values, and
 * parents their models under one shared scene root that is built on demand. After each update, all
 * areas are sorted by build time and UID and given consecutive priority values starting at 0. A
 * change of the player's alliance ID recolours every area as either own or other. Clear and
 * OnResetInstance return all models to the pool, and a reset also forces a new root to be built.
 */
using Syvelio.Common;
using System.Collections.Generic;
using UnityEngine;

namespace Syvelio.World.AllianceFort
{
    class AllianceFortAreaManager : TSingleton<AllianceFortAreaManager>
    {
        private Transform cachedfortAreaRoot;
        private Dictionary<int, AllianceFortArea> fortAreaDic = new Dictionary<int, AllianceFortArea>();
        private List<AllianceFortArea> fortAreaList = new List<AllianceFortArea>();

        public AllianceFortAreaManager() { }

        public int UserAllianceID { get; private set; }
        public Transform FortAreaRoot 
        { 
            get
            {
                if (cachedfortAreaRoot == null)
                {
                    GameObject rootGo = new GameObject("FortAreaRoot");
                    cachedfortAreaRoot = rootGo.transform;
                    // DontDestroyOnLoad keeps the root alive across scene loads, and
                    // OnResetInstance only drops the reference, so the next access builds a new
                    // root.
                    Object.DontDestroyOnLoad(rootGo);

                    // Without a world scene manager the root stays at the top level of the scene,
                    // and this getter never reparents it later.
                    if (WorldSceneManager.instance != null)
                    {
                        cachedfortAreaRoot.SetParent(WorldSceneManager.instance.CachedTransform, false);
                    }

                    // Lifts all fort areas 8 units above the root's parent.
                    cachedfortAreaRoot.localPosition = new Vector3(0, 8, 0);
                }

                return cachedfortAreaRoot;
            }
        }

        protected override void OnCreateInstance()
        {
            this.UserAllianceID = 0;
        }

        public void UpdateUserAllianceID(int allianceID)
        {
            // Recolouring runs only when the ID actually changes.
            if (UserAllianceID != allianceID)
            {
                UserAllianceID = allianceID;
                UpdateFortAreaOwnership();
            }
        }

        public void UpdateFortArea(int uid, uint buildTimeStamp, int cellX, int cellY, int size, int allianceID)
        {
            AllianceFortArea fortArea = null;

            if (!fortAreaDic.ContainsKey(uid))
            {
                fortArea = new AllianceFortArea(uid);
                fortAreaDic[uid] = fortArea;
            }
            else
            {
                fortArea = fortAreaDic[uid];
            }

            fortArea.Update(buildTimeStamp, new Vector3(cellX, 0, cellY), size, allianceID);
            // Re-sorting after every single update keeps the priorities consistent when a new area
            // joins or a timestamp changes.
            AdjustFortAreaPriority();
        }

        public void RemoveFortArea(int uid)
        {
            if (fortAreaDic.ContainsKey(uid))
            {
                fortAreaDic[uid].Clear();
                // Removal leaves the priorities of the remaining areas as they are.
                fortAreaDic.Remove(uid);
            }
        }

        private void UpdateFortAreaOwnership()
        {
            foreach (var kvp in fortAreaDic)
            {
                kvp.Value.UpdateColor();
            }
        }

        private void AdjustFortAreaPriority()
        {
            // The list is only a reusable sort buffer, rebuilt from the dictionary on each call.
            fortAreaList.Clear();

            foreach (var kvp in fortAreaDic)
            {
                fortAreaList.Add(kvp.Value);
            }

            fortAreaList.Sort();

            for (int i = 0; i < fortAreaList.Count; ++i)
            {
                // The sort index becomes the priority: three areas with times 5, 2, 2 and UIDs 1,
                // 9, 4 get priorities 2, 1, 0.
                fortAreaList[i].SetPriority(i);
            }
        }

        public void Clear()
        {
            foreach (var val in fortAreaDic)
            {
                val.Value.Clear();
            }

            fortAreaDic.Clear();
        }

        protected override void OnResetInstance()
        {
            Clear();
            // Dropping the reference after Clear makes FortAreaRoot build a fresh root on its next
            // access.
            cachedfortAreaRoot = null;
        }
    }    
}
