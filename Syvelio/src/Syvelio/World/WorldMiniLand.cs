/*
 * Holds the entities that sit in one grid cell of the world map, keyed by entity type and then id.
 * An entity is accepted only when its coordinate matches the land's, and attaching it again
 * refreshes it instead of adding a duplicate. Moving the land to a new coordinate detaches
 * everything it held, while Clear empties the inner tables without detaching.
 */
using Syvelio.Common;
using System.Collections.Generic;
using UnityEngine;

namespace Syvelio.World
{
    public class WorldMiniLand : IManager
    {
        /// <summary>
        /// Size of one mini-land in map cells per axis; the march and manager code use it for
        /// coordinate conversions.
        /// </summary>
        public static Vector2 WorldMiniLandSize = new Vector2(15, 15);

        public Dictionary<WorldEntityType, Dictionary<uint,IMiniLandEntity>> entityDic = new Dictionary<WorldEntityType, Dictionary<uint,IMiniLandEntity>>();
        
        public WorldMiniLand(CPoint coord)
        {
            this.MiniCoord = coord;
        }

        public CPoint MiniCoord
        {
            get;
            private set;
        }

        public void UpdateCoord(CPoint newCoord)
        {
            if (MiniCoord == newCoord)
                return;

            this.MiniCoord = newCoord;
            DetachAll();
        }

        public void Attach(IMiniLandEntity entity)
        {
            if (entity.MiniCoord != this.MiniCoord)
                return;

            // A repeat attach calls UpdateMapEntity and skips the entity's Attach, so Attach runs
            // once per stay.
            if (Contains(entity))
            {
                entity.UpdateMapEntity();
                return;
            }

            if (!entityDic.ContainsKey(entity.EntityType))
            {
                entityDic[entity.EntityType] = new Dictionary<uint, IMiniLandEntity>();
            }
            var dic = entityDic[entity.EntityType];
            dic[entity.ID] = entity;      
            entity.Attach();
        }

        /// <summary>
        /// The entry is removed before the entity's Detach runs, so Contains already reports false
        /// inside it.
        /// </summary>
        public void Detach(WorldEntityType entityType, uint id)
        {
            if (!Contains(entityType, id))
                return;

            var dic = entityDic[entityType];
            var entity = dic[id];
            dic.Remove(id);
            entity.Detach();
        }

        public void Detach(IMiniLandEntity entity)
        {
            Detach(entity.EntityType, entity.ID);
        }

        public bool Contains(IMiniLandEntity entity)
        {
            return Contains(entity.EntityType, entity.ID);
        }

        public bool Contains(WorldEntityType entityType,uint id)
        {
            if (!entityDic.ContainsKey(entityType))
                return false;

            var dic = entityDic[entityType];
            return dic.ContainsKey(id);
        }

        /// <summary>
        /// Dictionaries are emptied only after the loops, because removing while enumerating would
        /// throw.
        /// </summary>
        void DetachAll()
        {
            var iter = entityDic.GetEnumerator();
            while (iter.MoveNext())
            {
                var enumerator = iter.Current.Value.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    enumerator.Current.Value.Detach();
                }
            }
            entityDic.Clear();
        }

        /// <summary>
        /// Outer type keys remain with empty inner tables, and the coordinate becomes (-1,-1).
        /// </summary>
        public void Clear()
        {
            var iter = entityDic.GetEnumerator();
            while(iter.MoveNext())
            {
                iter.Current.Value.Clear();
            }
            MiniCoord = new CPoint(-1, -1);
        }
    }
}
