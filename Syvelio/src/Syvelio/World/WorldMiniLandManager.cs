/*
 * Keeps nine WorldMiniLand objects keyed by coordinate hash, covering the 3x3 block around the
 * focus with wrap-around at map edges. When the focus moves, lands that left the block are
 * reassigned to coordinates that entered it, so only Init creates lands. OnFocusCoordChanged is
 * raised afterwards, and MarchManager uses it to rebuild its visible marches. Entities are routed
 * to the land whose hash matches their coordinate. Clear puts the nine lands back under
 * placeholder keys and drops every event subscriber.
 */
using Syvelio.Common;
using System.Collections.Generic;
using UnityEngine;

namespace Syvelio.World
{
    public class WorldMiniLandManager : TSingleton<WorldMiniLandManager>
    {
        /// <summary>
        /// Mini-lands per axis, floored; a map 600 cells wide gives 40.
        /// </summary>
        public static Vector2 WorldMiniLandCount = new Vector2(Mathf.FloorToInt(WorldSceneModel.Map_Width / WorldMiniLand.WorldMiniLandSize.x), Mathf.FloorToInt(WorldSceneModel.Map_Height / WorldMiniLand.WorldMiniLandSize.y));

        public delegate void FocusCoordChangedDelegate(CPoint newCoord);
        public event FocusCoordChangedDelegate OnFocusCoordChanged;

        public Dictionary<uint, WorldMiniLand> miniLandDic = new Dictionary<uint, WorldMiniLand>();
        
        private List<uint> invalidCoordHashs = new List<uint>();
        private Queue<CPoint> needUpdateCoords = new Queue<CPoint>();

        public WorldMiniLandManager()
        {

        }

        public CPoint CurrentFocusCoord
        {
            get;
            private set;
        }

        void Init()
        {
            // All nine lands share one placeholder coordinate but sit under consecutive hashes
            // from InvalidMiniCoordHash, so each has a distinct key.
            CPoint coord = new CPoint(10000, 10000);
            uint hashStart = CPoint.InvalidMiniCoordHash;
            for (uint i = hashStart; i < (hashStart + 9); ++i)
            {
                this.miniLandDic[i] = new WorldMiniLand(coord);
            }

            this.CurrentFocusCoord = coord;
        }

        public void UpdateFocusPos(Vector3 worldPos)
        {
            CPoint newCoord = ConvertWorldPosToMiniCoord(worldPos);
            // Lands are moved before listeners hear of the change, so handlers see the new layout.
            if (newCoord == this.CurrentFocusCoord)
                return;

            this.CurrentFocusCoord = newCoord;
            UpdateMiniLandCoord(this.CurrentFocusCoord);

            if (null != OnFocusCoordChanged)
                OnFocusCoordChanged(CurrentFocusCoord);
        }

        public void Attach(IMiniLandEntity entity)
        {
            // Entities in a mini-land outside the loaded block are ignored.
            uint hash = entity.MiniCoord.GetMiniCoordHash();
            if (!miniLandDic.ContainsKey(hash))
                return;

            WorldMiniLand miniLand = miniLandDic[hash];
            miniLand.Attach(entity);
        }

        public void Detach(IMiniLandEntity entity)
        {
            uint hash = entity.MiniCoord.GetMiniCoordHash();
            if (!miniLandDic.ContainsKey(hash))
                return;

            WorldMiniLand miniLand = miniLandDic[hash];
            miniLand.Detach(entity);
        }

        /// <summary>
        /// Asks every land, since no coordinate is given.
        /// </summary>
        public void Detach(WorldEntityType entityType,uint id)
        {
            var iter = miniLandDic.GetEnumerator();
            while (iter.MoveNext())
            {
                iter.Current.Value.Detach(entityType, id);
            }
        }

        public static CPoint ConvertWorldPosToMiniCoord(Vector3 worldPos)
        {
            Vector3 localPos = worldPos / WorldSceneModel.LogicToWorldRatio;
            // The division is not floored: cell 37 gives 37/15 ≈ 2.467, which is what CPoint
            // receives.
            float x = Mathf.FloorToInt(localPos.x) / WorldMiniLand.WorldMiniLandSize.x;
            float y = Mathf.FloorToInt(localPos.z) / WorldMiniLand.WorldMiniLandSize.y;
            return new CPoint(x, y);
        }

        public static Vector3 ConvertMiniCoordToWorldPos(CPoint miniCoord)
        {
            Vector3 cell = ConvertMiniCoordToCellPos(miniCoord);
            return cell * WorldSceneModel.LogicToWorldRatio;
        }

        /// <summary>
        /// Returns the cell at the land's lower corner; (2,3) gives (30,0,45).
        /// </summary>
        public static Vector3 ConvertMiniCoordToCellPos(CPoint miniCoord)
        {
            float x = miniCoord.x * WorldMiniLand.WorldMiniLandSize.x;
            float z = miniCoord.y * WorldMiniLand.WorldMiniLandSize.y;
            return new Vector3(x, 0, z);
        }

        private Dictionary<uint, CPoint> GetAroundMiniLand(CPoint focusCoord)
        {
            Dictionary<uint, CPoint> aroundMiniLand = new Dictionary<uint, CPoint>();
            for (int i = -1; i < 2; ++i)
            {
                for (int j = -1; j < 2; ++j)
                {
                    // Adding the count before the modulo wraps -1 to the last index; with 40 lands
                    // per row, focus x 0 gives columns 39, 0 and 1. Keying by hash merges
                    // duplicates when an axis has fewer than three lands.
                    float x = (focusCoord.x + i + WorldMiniLandCount.x) % (WorldMiniLandCount.x);
                    float y = (focusCoord.y + j + WorldMiniLandCount.y) % (WorldMiniLandCount.y);
                    CPoint coord = new CPoint(x, y);
                    aroundMiniLand[coord.GetMiniCoordHash()] = coord;
                }
            }

            return aroundMiniLand;
        }

        private void UpdateMiniLandCoord(CPoint focusCoord)
        {
            var miniLandCoords = GetAroundMiniLand(focusCoord);

            // Stale keys are collected first because the dictionary is changed in the loop below.
            invalidCoordHashs.Clear();
            var iter = miniLandDic.GetEnumerator();
            while (iter.MoveNext())
            {
                // Uses the land's own coordinate rather than its key, so placeholder-keyed lands
                // are judged by where they sit.
                if (!miniLandCoords.ContainsKey(iter.Current.Value.MiniCoord.GetMiniCoordHash()))
                {
                    invalidCoordHashs.Add(iter.Current.Key);
                }
            }

            needUpdateCoords.Clear();
            var iter2 = miniLandCoords.GetEnumerator();
            while (iter2.MoveNext())
            {
                if (!miniLandDic.ContainsKey(iter2.Current.Key))
                {
                    needUpdateCoords.Enqueue(iter2.Current.Value);
                }
            }

            // Pairs stale lands in dictionary order with new coordinates in queue order; one step
            // sideways frees three lands and needs three. Each pass removes one key and adds one,
            // so the count stays at nine. Lands still inside the block keep their entities, and
            // moved ones detach theirs in UpdateCoord.
            for (int i = 0; i < invalidCoordHashs.Count && needUpdateCoords.Count >0 ; ++i)
            {
                uint curCoordHash = invalidCoordHashs[i];
                WorldMiniLand miniLand = miniLandDic[curCoordHash];
                miniLandDic.Remove(curCoordHash);
                CPoint newCoord = needUpdateCoords.Dequeue();
                miniLandDic[newCoord.GetMiniCoordHash()] = miniLand;
                miniLand.UpdateCoord(newCoord);
            }
        }

        public void Clear()
        {
            List<WorldMiniLand> freeInVaildMiniLand = new List<WorldMiniLand>();
            var iter = miniLandDic.GetEnumerator();
            while(iter.MoveNext())
            {
                WorldMiniLand miniLand = iter.Current.Value;
                miniLand.Clear();
                freeInVaildMiniLand.Add(miniLand);
            }
            miniLandDic.Clear();   
            
            uint hashStart = CPoint.InvalidMiniCoordHash;
            for (uint i = hashStart; i < (hashStart + 9); ++i)
            {
                // Indexes the collected lands by position, so this relies on there being at least
                // nine.
                this.miniLandDic[i] = freeInVaildMiniLand[(int)(i-hashStart)];
            }

            CurrentFocusCoord = new CPoint(-1, -1);
            // Subscribers are dropped, so MarchManager.RegisterEvent must run again after a reset
            // for marches to follow the focus.
            OnFocusCoordChanged = null;
        }

        protected override void OnCreateInstance()
        {
            Init();
        }

        protected override void OnResetInstance()
        {
            Clear();
        }
    }
}
