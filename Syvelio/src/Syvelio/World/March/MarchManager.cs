/*
 * Tracks every march entity by uid, and keeps the current player's marches and their spy marches
 * in two extra dictionaries. It also decides which marches are shown and ticked. Create, update
 * and remove calls keep the dictionaries in step, then rebuild the visible list from the 3x3
 * mini-land block around the focus coordinate. That coordinate arrives through the
 * WorldMiniLandManager event hooked by RegisterEvent. UpdateMarchs first plays the sounds the
 * current player's marches report, then ticks only visible marches and removes those that are
 * done, with all audio routed through MarchSound.
 */
namespace Syvelio.World.March
{
    using Syvelio.Common;
    using LuaInterface;
    using System.Collections.Generic;
    using UnityEngine;

    public class MarchManager : TSingleton<MarchManager>
    {
        /// <summary>
        /// Sentinel focus value; while the focus equals it the visible list is not rebuilt, so
        /// before the first focus event UpdateMarchs ticks no march.
        /// </summary>
        static CPoint InvalidFocusCoord = new CPoint(-1, -1);
        Transform marchRoot;
        /// <summary>
        /// Owns every live march; the two current-player dictionaries hold subsets of it under the
        /// same uids, and visibleMarchEntities is rebuilt from it.
        /// </summary>
        Dictionary<string, MarchEntity> marchDic = new Dictionary<string, MarchEntity>();
        List<MarchEntity> visibleMarchEntities = new List<MarchEntity>();
        Dictionary<string, MarchEntity> curPlayerEntityDic = new Dictionary<string, MarchEntity>();
        Dictionary<string, MarchEntity> curPlayerSpyEntityDic = new Dictionary<string, MarchEntity>();
        CPoint currentFocusCoord = InvalidFocusCoord;
        /// <summary>
        /// Reused between UpdateMarchs calls to collect uids of finished marches so they can be
        /// removed after the tick loop.
        /// </summary>
        List<string> doneMarchs = new List<string>();

        public Transform MarchRoot
        {
            // Finds a scene object named MarchRoot or creates one at the origin; the result is
            // cached until Clear resets it, after which the next access searches again.
            get
            {
                if (null == marchRoot)
                {
                    GameObject obj = GameObject.Find("MarchRoot");
                    if (null == obj)
                    {
                        obj = new GameObject("MarchRoot");
                        obj.transform.position = Vector3.zero;
                    }
                    this.marchRoot = obj.transform;
                }

                return this.marchRoot;
            }
        }

        /// <summary>
        /// Acts as an upsert: a new uid builds and registers an entity, while a known uid only
        /// refreshes its data. Current-player bookkeeping and start sounds therefore run only on
        /// first creation; null or empty uids are ignored.
        /// </summary>
        public void CreateMarch(string uid, LuaTable marchData)
        {
            if (string.IsNullOrEmpty(uid))
                return;

            MarchEntity marchEntity = GetMarchEntity(uid);
            if (null == marchEntity)
            {
                marchEntity = CreateMarchInternal(uid, marchData);
            }
            else
            {
                marchEntity.UpdateEntity(marchData);
            }

            UpdateVisibleMarchEntities();
        }

        MarchEntity CreateMarchInternal(string uid, LuaTable marchData)
        {
            MarchEntity marchEntity = MarchEntity.CreateMarchEntity(uid);
            marchEntity.InitEntity(uid, marchData);
            marchDic[uid] = marchEntity;
            AddToCurPlayerMarchEntites(uid, marchEntity);
            return marchEntity;
        }

        void AddToCurPlayerMarchEntites(string uid, MarchEntity entity)
        {
            if (null == entity)
                return;

            if (entity.IsCurPlayerMarchEntity())
            {
                // Count is read before the insert so Battle plays only when the first
                // current-player march appears; with two marches already tracked, an outgoing
                // third plays FightStart only.
                int count = curPlayerEntityDic.Count;
                curPlayerEntityDic[uid] = entity;                
                bool isSpy = false;
                if (entity.IsMarchTypeSpy())
                {
                    curPlayerSpyEntityDic[uid] = entity;
                    isSpy = true;
                }

                if (!entity.IsReturn)
                {
                    if (count == 0)
                    {
                        PlaySound(MarchSound.TypeEnum.Battle);
                    }

                    PlaySound(MarchSound.TypeEnum.FightStart);

                    if (isSpy)
                    {
                        PlaySound(MarchSound.TypeEnum.Spy);
                    }
                }
            }
        }

        /// <summary>
        /// Unknown uids are a no-op. The entity is cleared before its entries are dropped, and
        /// visibility is rebuilt last so the visible list never keeps a removed entity.
        /// </summary>
        public void RemoveMarch(string uid)
        {
            MarchEntity marchEntity = null;
            if (!marchDic.TryGetValue(uid, out marchEntity))
                return;

            marchEntity.Clear();
            marchDic.Remove(uid);
            RemoveFromCurPlayerMarchEntites(uid);
            UpdateVisibleMarchEntities();
        }

        void RemoveFromCurPlayerMarchEntites(string uid)
        {
            MarchEntity marchEntity = null;
            curPlayerEntityDic.TryGetValue(uid, out marchEntity);
            if (null != marchEntity)
            {
                curPlayerEntityDic.Remove(uid);
                curPlayerSpyEntityDic.Remove(uid);

                // Checked after the removal, so Explore plays only when a returning march was the
                // last current-player march left.
                if (marchEntity.IsReturn)
                {
                    PlaySound(MarchSound.TypeEnum.FightEnd);

                    if (curPlayerEntityDic.Count == 0)
                    {
                        PlaySound(MarchSound.TypeEnum.Explore);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the focus to the sentinel, so visibility stays frozen until the next focus
        /// change; entities leave the dictionaries here without their own Clear being called.
        /// </summary>
        public void Clear()
        {
            marchDic.Clear();
            curPlayerEntityDic.Clear();
            curPlayerSpyEntityDic.Clear();
            visibleMarchEntities.Clear();
            currentFocusCoord = InvalidFocusCoord;
            marchRoot = null;
            MarchSound.Instance.Clear();
        }

        public void RemoveMarchByCharid(uint charid)
        {
            // Matches are gathered first because RemoveMarch removes from marchDic, and changing a
            // Dictionary while enumerating it makes the enumerator throw.
            List<MarchEntity> deleteMarchList = new List<MarchEntity>();

            var iter = marchDic.GetEnumerator();
            while (iter.MoveNext())
            {
                if (iter.Current.Value.CharID == charid)
                {
                    deleteMarchList.Add(iter.Current.Value);
                }
            }

            for (int i = 0; i < deleteMarchList.Count; ++i)
            {
                RemoveMarch(deleteMarchList[i].UID);
            }
        }

        /// <summary>
        /// Unlike CreateMarch, an unknown uid is ignored rather than created.
        /// </summary>
        public void UpdateMarch(string uid, LuaTable marchData)
        {
            if (string.IsNullOrEmpty(uid))
                return;

            MarchEntity marchEntity = GetMarchEntity(uid);
            if (null != marchEntity)
            {
                marchEntity.UpdateEntity(marchData);
                UpdateVisibleMarchEntities();
            }
        }

        public void UpdateMarchs()
        {
            // Sound polling covers every current-player march, including ones outside the view,
            // and runs even when nothing is visible.
            UpdateCurPlayerPlaySound();
            
            if (visibleMarchEntities.Count == 0)
                return;

            doneMarchs.Clear();
            for (int i = 0; i < visibleMarchEntities.Count;++i )
            {
                MarchEntity march = visibleMarchEntities[i];
                if (null != march)
                    march.UpdateMarch();

                // Removal waits until after the loop because each RemoveMarch rebuilds
                // visibleMarchEntities, which would change the list being indexed.
                if (null != march && march.IsDone())
                {
                    doneMarchs.Add(march.UID);
                }
            }

            if (doneMarchs.Count == 0)
                return;

            for (int i = 0; i < doneMarchs.Count; ++i)
            {
                RemoveMarch(doneMarchs[i]);
            }
        }

        /// <summary>
        /// Tests each march's track segment against the view rectangle in the XZ plane, activating
        /// hits and deactivating misses. After a rebuild, an entity's active state matches its
        /// membership in the visible list.
        /// </summary>
        void UpdateVisibleMarchEntities()
        {
            if (currentFocusCoord == InvalidFocusCoord)
                return;
            
            Rect viewRect = ConvertCoordToRect(currentFocusCoord);
            
            visibleMarchEntities.Clear();
            var iter = marchDic.GetEnumerator();
            while (iter.MoveNext())
            {
                MarchTrackRoad trackRoad = iter.Current.Value.TrackRoad;
                if (trackRoad.Intersect(viewRect))
                {
                    iter.Current.Value.setActive(true);
                    visibleMarchEntities.Add(iter.Current.Value);
                }
                else
                {
                    iter.Current.Value.setActive(false);
                }
            }
        }

        void UpdateCurPlayerPlaySound()
        {
            var iter = curPlayerEntityDic.Values.GetEnumerator();
            while (iter.MoveNext())
            {
                MarchEntity curPlayerEntity = iter.Current;
                List<MarchSound.TypeEnum> typeList = curPlayerEntity.GetNowPlaySoundTypeList();
                for (int i = 0; i < typeList.Count; ++i)
                {
                    MarchSound.TypeEnum type = typeList[i];
                    PlaySound(type);
                }
            }
        }

        public MarchEntity GetMarchEntity(string uid)
        {
            MarchEntity marchEntity = null;
            if(marchDic.TryGetValue(uid, out marchEntity))
                return marchEntity;

            return null;
        }

        public bool IsHaveCurPlayerMarchEntity()
        {
            int count = curPlayerEntityDic.Count;
            return (count > 0);
        }

        public bool IsHaveCurPlayerSpyEntity()
        {
            int count = curPlayerSpyEntityDic.Count;
            return (count > 0);
        }

        public bool IsHaveCurPlayerMarchEntityFiringMissile()
        {
            var iter = curPlayerEntityDic.Values.GetEnumerator();
            while (iter.MoveNext())
            {
                MarchEntity curPlayerEntity = iter.Current;
                if (curPlayerEntity.IsFiringMissile())
                {
                    return true;
                }
            }

            return false;
        }

        public void RegisterEvent()
        {
            TSingleton<WorldMiniLandManager>.Instance.OnFocusCoordChanged += OnFocusCoordChanged;
        }

        void OnFocusCoordChanged(CPoint newCoord)
        {
            currentFocusCoord = newCoord;
            UpdateVisibleMarchEntities();
        }

        /// <summary>
        /// Builds a square in world units covering the focus mini-land and one neighbour on each
        /// side. With focus (5,7), land size 15 and ratio r, the origin is (4,6)*15*r = (60r, 90r)
        /// and the size is 45r by 45r.
        /// </summary>
        Rect ConvertCoordToRect(CPoint coord)
        {
            CPoint newCoord = new CPoint(coord.x - 1, coord.y - 1);
            Vector2 pos = newCoord * WorldMiniLand.WorldMiniLandSize.x * WorldSceneModel.LogicToWorldRatio;
            Vector2 size = new Vector2(3.0f, 3.0f);
            size = size * WorldMiniLand.WorldMiniLandSize.x * WorldSceneModel.LogicToWorldRatio;
            return new Rect(pos, size);
        }

        public void SetActive(bool active)
        {
            if (null != MarchRoot)
                MarchRoot.gameObject.SetActive(active);
        }

        /// <summary>
        /// Goes through ProTypeAndPlaySound, so Keep and None are dropped and fire starts and ends
        /// are counted.
        /// </summary>
        void PlaySound(MarchSound.TypeEnum type)
        {
            MarchSound.Instance.ProTypeAndPlaySound(type);
        }
    }
}
