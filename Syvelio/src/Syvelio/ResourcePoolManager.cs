/*
 * Builds and serves object pools for the prefabs listed in the Lua config table cfg_res_preload,
 * keyed by each entry's path. A singleton on an inactive ResourcePoolRoot object that persists
 * across scene loads owns the pools, and new pools are given its transform. CreatePoolAsync (loads
 * through asynchronous callbacks) or CreatePoolEx (loads each prefab directly) must run as a
 * coroutine before GetObjectFromPool and ReturnObjectToPool can find any pool. Both clear the
 * dictionary first, and ClearPool empties every pool and then the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Syvelio.Common;
using LuaInterface;
using UnityEngine;

namespace Syvelio
{
    public class ResourcePoolManager : CachedMono
    {
        private static ResourcePoolManager instance = null;

        /// <summary>
        /// First reuses a component on an existing object named ResourcePoolRoot. Only if none is
        /// found does it create that object, place it at (-1000, 0, -1000), deactivate it and mark
        /// it to survive scene loads.
        /// </summary>
        public static ResourcePoolManager Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject objManager = GameObject.Find("ResourcePoolRoot");
                    if (objManager != null)
                    {
                        instance = objManager.GetComponent<ResourcePoolManager>();
                    }
                }
                if (instance == null)
                {
                    GameObject objManager = new GameObject("ResourcePoolRoot");
                    instance = objManager.AddComponent<ResourcePoolManager>();
                    instance.CachedTransform.position = new Vector3(-1000, 0, -1000);
                    objManager.SetActive(false);
                    DontDestroyOnLoad(objManager);
                }
                return instance;
            }
        }

        /// <summary>
        /// Keyed by the config entry's path; a later entry with the same path replaces the earlier
        /// pool.
        /// </summary>
        private Dictionary<string, Pool> poolDictionary = new Dictionary<string, Pool>();

        /// <summary>
        /// totalCount is the length GetGlobalTableLength reports for the config. counter rises once
        /// per entry that finishes loading or fails, and the loaders compare the two.
        /// </summary>
        private int totalCount;
        private int counter;

        [NoToLua]
        public IEnumerator CreatePoolAsync(System.Action finishCallBack)
        {
            poolDictionary.Clear();
            LuaTable configDic = LuaManager.Instance.GetTable("cfg_res_preload");
            totalCount = LuaManager.Instance.GetGlobalTableLength("cfg_res_preload");
            LuaDictTable configDict = configDic.ToDictTable();
            IEnumerator<System.Collections.DictionaryEntry> tableEnumerator = configDict.GetEnumerator();
            counter = 0;
            while (tableEnumerator.MoveNext())
            {
                try
                {
                    LuaTable table = tableEnumerator.Current.Value as LuaTable;
                    string name = table["name"].ToString();
                    string path = table["path"].ToString();
                    int number = int.Parse(table["number"].ToString());
                    bool realActive = int.Parse(table["realactive"].ToString()) == 1;
                    bool fixedSize = int.Parse(table["fixedsize"].ToString()) == 1;
                    CreateSinglePool(path, number, realActive, fixedSize);
                }
                catch (Exception e)
                {
                    Debug.LogError("ResourcePoolManager.CreatePoolAsync: " + e.ToString());
                    counter++;
                }
                // Yields one frame per entry, so issuing the loads is spread across frames.
                yield return null;
            }
            configDic.Dispose();
            configDict.Dispose();
            // Waits for the load callbacks to finish. For example, with 10 entries, 2 parse
            // failures plus 8 callbacks bring counter to 10 and release the wait.
            while (counter < totalCount)
            {
                yield return null;
            }
            if (finishCallBack != null)
            {
                finishCallBack.Invoke();
            }
        }

        private void CreateSinglePool(string path, int number, bool realActive, bool fixedSize)
        {
            // The callback counts the entry even when the load returns null. Progress is shown
            // from counter before the increment, so the first report is 0 and the last is (total -
            // 1) / total.
            ResourceManager.Instance.LoadGameObjectAsync(path, (GameObject go) =>
            {
                if (go != null)
                {
                    Pool newPool = new Pool(path, go, number, this.CachedTransform, realActive, fixedSize);
                    poolDictionary[path] = newPool;
                }
                else
                {
                    Debug.LogError("ResourcePoolManager.CreateSinglePool Error " + path);
                }
                UILoadingManager.Instance.SetProgress("正在加载资源", (float)counter / (float)totalCount);
                counter++;
            }, false);
        }

        [NoToLua]
        public IEnumerator CreatePoolEx(System.Action finishCallBack)
        {
            poolDictionary.Clear();
            LuaTable configDic = LuaManager.Instance.GetTable("cfg_res_preload");
            totalCount = LuaManager.Instance.GetGlobalTableLength("cfg_res_preload");
            LuaDictTable configDict = configDic.ToDictTable();
            IEnumerator<System.Collections.DictionaryEntry> tableEnumerator = configDict.GetEnumerator();
            counter = 0;
            while (tableEnumerator.MoveNext())
            {
                try
                {
                    LuaTable table = tableEnumerator.Current.Value as LuaTable;
                    string name = table["name"].ToString();
                    string path = table["path"].ToString();
                    int number = int.Parse(table["number"].ToString());
                    bool realActive = int.Parse(table["realactive"].ToString()) == 1;
                    bool fixedSize = int.Parse(table["fixedsize"].ToString()) == 1;
                    GameObject prefab = ResourceManager.Instance.loadAsset(path) as GameObject;
                    if(prefab != null)
                    {
                        Pool newPool = new Pool(path, prefab, number, this.CachedTransform, realActive, fixedSize);
                        poolDictionary[path] = newPool;
                    }
                    else
                    {
                        Debug.LogError ("ResourcePoolManager.CreatePoolEx Error " + path);
                    }
                    UILoadingManager.Instance.SetProgress("正在加载资源", (float)counter / (float)totalCount);
                    counter++;
                }
                catch (Exception e)
                {
                    Debug.LogError("ResourcePoolManager.CreatePoolEx: " + e.ToString());
                }
                yield return null;
            }
            configDic.Dispose();
            configDict.Dispose();
            if (finishCallBack != null)
            {
                finishCallBack.Invoke();
            }
        }

        public void ClearPool()
        {
            // Each pool clears its own objects before the dictionary drops the pools.
            Dictionary<string, Pool>.Enumerator poolEnumerator = poolDictionary.GetEnumerator();
            while (poolEnumerator.MoveNext())
            {
                poolEnumerator.Current.Value.Clear();
            }
            poolDictionary.Clear();
        }

        /// <summary>
        /// Gets the object from a particular Pool object.
        /// </summary>
        public GameObject GetObjectFromPool(string poolName)
        {
            // Returns null both for an unknown pool name (which is the config path) and for a pool
            // with nothing available, so callers must check the result.
            GameObject returnObject = null;
            if (poolDictionary.ContainsKey(poolName))
            {
                Pool pool = poolDictionary[poolName];
                returnObject = pool.NextAvailableObject();
                if (returnObject == null)
                {
                    Debug.LogWarning("No object available in pool. Consider setting fixedSize to false.: " +
                    poolName);
                }
            }
            else
            {
                Debug.LogError("Invalid pool name specified: " + poolName);
            }
            return returnObject;
        }

        /// <summary>
        /// Returns a "Pooled" GameObject to it's available pool.
        /// </summary>
        public void ReturnObjectToPool(GameObject go)
        {
            // Finds the owning pool through the poolName stored on the object's PoolObject
            // component. Objects without one, or whose pool is gone, are only logged.
            PoolObject p = go.GetComponent<PoolObject>();
            if (p == null)
            {
                Debug.LogWarning("Specified object is not a pooled instance: " + go.name);
            }
            else
            {
                if (poolDictionary.ContainsKey(p.poolName))
                {
                    Pool pool = poolDictionary[p.poolName];
                    pool.ReturnObjectToPool(p);
                }
                else
                {
                    Debug.LogWarning("No pool available with name: " + p.poolName);
                }
            }
        }
    }
}
