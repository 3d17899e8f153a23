/*
 * Keeps a stack of idle instances of one prefab, filled up front by the constructor.
 * NextAvailableObject pops an instance, or makes a new one when the stack is empty and the pool is
 * not fixedSize, and detaches it from the root. ReturnObjectToPool puts it back under the root.
 * Each instance carries a PoolObject component with the pool's name and an isPooled flag, so
 * returns from other pools and second returns are refused. Clear destroys only idle instances, not
 * ones handed out.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Syvelio
{
    /// <summary>
    /// 一种预制体的对象池(按路径命名): 预先实例化 count 个, 放在池根节点下
    /// realActive: 入池/出池时真正 SetActive; 否则只靠挂在(隐藏的)池根节点下隐藏
    /// fixedSize: 池空时不再新建
    /// </summary>
    public class Pool
    {
        /// <summary>
        /// Last in, first out, so the most recently returned instance is handed out first.
        /// </summary>
        private Stack<PoolObject> availableObjStack = new Stack<PoolObject>();

        private string poolName;
        private GameObject poolObjectPrefab;
        private Transform rootTransform;
        private bool realActive;
        private bool fixedSize;

        public Pool(string poolName, GameObject poolObjectPrefab, int initialCount, Transform rootTransform, bool realActive, bool fixedSize)
        {
            this.poolName = poolName;
            this.poolObjectPrefab = poolObjectPrefab;
            this.rootTransform = rootTransform;
            this.realActive = realActive;
            this.fixedSize = fixedSize;

            for (int i = 0; i < initialCount; i++)
            {
                AddObjectToPool(NewObjectInstance());
            }
        }

        private void AddObjectToPool(PoolObject po)
        {
            if (realActive)
            {
                po.gameObject.SetActive(false);
            }
            po.gameObject.name = poolName;
            // Passing false keeps the local position, rotation and scale values as the parent
            // changes.
            po.transform.SetParent(rootTransform, false);
            availableObjStack.Push(po);
            // Set to false again in NextAvailableObject; ReturnObjectToPool reads it to reject a
            // second return of the same instance.
            po.isPooled = true;
        }

        private PoolObject NewObjectInstance()
        {
            GameObject go = Object.Instantiate(poolObjectPrefab) as GameObject;
            // A PoolObject already on the prefab is reused; otherwise one is added, so every
            // instance can be matched to its pool.
            PoolObject po = go.GetComponent<PoolObject>();
            if (po == null)
            {
                po = go.AddComponent<PoolObject>();
            }
            po.poolName = poolName;
            return po;
        }

        /// <summary>
        /// 取出一个对象(脱离池根节点); 池空且 fixedSize 时返回 null
        /// </summary>
        public GameObject NextAvailableObject()
        {
            PoolObject po = null;
            if (availableObjStack.Count > 0)
            {
                po = availableObjStack.Pop();
            }
            else if (!fixedSize)
            {
                // A new instance is not pushed here; it joins the stack only once it is returned.
                po = NewObjectInstance();
            }
            else
            {
                Debug.LogWarning("No object available & cannot grow pool: " + poolName);
                return null;
            }

            po.isPooled = false;
            po.transform.SetParent(null, false);
            if (realActive)
            {
                po.gameObject.SetActive(true);
            }
            return po.gameObject;
        }

        public void ReturnObjectToPool(PoolObject po)
        {
            if (!poolName.Equals(po.poolName))
            {
                Debug.LogError(string.Format("Trying to add object to incorrect pool {0} {1}", po.poolName, poolName));
                return;
            }
            if (po.isPooled)
            {
                Debug.LogWarning(po.gameObject.name + " is already in pool. Why are you trying to return it again? Check usage.");
                return;
            }
            AddObjectToPool(po);
        }

        /// <summary>
        /// 销毁池中的对象
        /// </summary>
        public void Clear()
        {
            while (availableObjStack.Count > 0)
            {
                PoolObject po = availableObjStack.Pop();
                // Unity objects destroyed elsewhere compare equal to null, so those entries are
                // skipped.
                if (po != null)
                {
                    Object.Destroy(po.gameObject);
                }
            }
        }
    }
}
