/*
 * Singleton that owns the scene's chests, keyed by ID. CreateChest ignores IDs already present and
 * objects the pool fails to provide; otherwise it sets the object up and records it. OpenChest
 * forwards to the entity. The entity's finish callback comes back to RemoveChest, which forgets
 * the ID and returns the object to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using Syvelio.Common;

namespace Syvelio.Home.Chest
{
    class ChestManager : IManager
    {
        private static ChestManager instance = null;
        public static ChestManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new ChestManager();
                return instance;
            }
        }

        public Dictionary<int, ChestEntity> chestDic = new Dictionary<int, ChestEntity>();

        public void CreateChest(int id, string resPath, Vector3 pos)
        {
            if(chestDic.ContainsKey(id))
                return;
            GameObject go = ResourcePoolManager.Instance.GetObjectFromPool(resPath);
            if (go == null)
                return;
            ChestEntity entity = go.GetComponent<ChestEntity>();
            if (entity == null)
                entity = go.AddComponent<ChestEntity>();
            entity.SetupChest(id, pos);
            chestDic[id] = entity;
        }

        public void OpenChest(int id)
        {
            if (!chestDic.ContainsKey(id))
                return;
            ChestEntity entity = chestDic[id];
            if (entity != null)
                entity.OpenChest();
        }

        /// <summary>
        /// Forgets all entries without returning their objects to the pool; RemoveAllChest does
        /// both.
        /// </summary>
        public void Clear()
        {
            chestDic.Clear();
        }

        public void RemoveChest(int id)
        {
            if (!chestDic.ContainsKey(id))
                return;
            ChestEntity entity = chestDic[id];
            // The entry is removed before the object is pooled, so a second call with the same ID
            // returns early.
            chestDic.Remove(id);
            ResourcePoolManager.Instance.ReturnObjectToPool(entity.CachedGameObject);
        }

        public void RemoveAllChest()
        {
            var iter = chestDic.GetEnumerator();
            while (iter.MoveNext())
            {
                ResourcePoolManager.Instance.ReturnObjectToPool(iter.Current.Value.CachedGameObject);
            }
            chestDic.Clear();
        }
    }
}
