/*
 * Binds one island's data to a pooled model. UpdateData takes a model from ResourcePoolManager
 * under the config's model path, or swaps in a new one, then parents it under the manager's
 * IslandRoot and places it. Clear hands the model back unless the scene is quitting. IslandManager
 * reuses these objects across areas, so a model is replaced only when the island type's model path
 * differs.
 */
using UnityEngine;

namespace Syvelio.World.Island
{
    /// <summary>
    /// 岛屿实体
    /// </summary>
    class IslandEntity
    {
        /// <summary>
        /// 模型根，该游戏对象只会负责修改位置
        /// </summary>
        public Transform ModelRoot { get; private set; }

        /// <summary>
        /// 岛屿数据
        /// </summary>
        public IslandData Data { get; private set; }

        /// <summary>
        /// 更新岛屿数据
        /// </summary>
        public void UpdateData(IslandData islandData)
        {
            Data = islandData;
            string modelPath = Data.Config.ModelPath;

            //如果模型根所属对象池与模型路径不符，则归还并从对象池重新获取
            if (ModelRoot != null)
            {
                PoolObject modelPool = ModelRoot.GetComponent<PoolObject>();
                // When the pool name equals the new path, the current model is kept, which avoids
                // returning it and fetching the same model again.
                if (modelPool.poolName != modelPath)
                {
                    ResourcePoolManager.Instance.ReturnObjectToPool(ModelRoot.gameObject);
                    GameObject model = ResourcePoolManager.Instance.GetObjectFromPool(modelPath);
                    ModelRoot = model.transform;
                }
            }
            else
            {
                GameObject model = ResourcePoolManager.Instance.GetObjectFromPool(modelPath);
                ModelRoot = model.transform;
            }

            //父节点设置为IslandRoot
            ModelRoot.SetParent(Syvelio.Common.TSingleton<IslandManager>.Instance.IslandRoot, false);

            //坐标更新，这次是实际世界坐标，需要乘以一个基础单位
            ModelRoot.localPosition = Data.Pos * (float)WorldSceneModel.LogicToWorldRatio;

            // Naming the model by ID, e.g. Island_42, identifies a reused model in the hierarchy.
            ModelRoot.name = string.Format("Island_{0}", Data.ID);
        }

        /// <summary>
        /// 岛屿相关数据清空，除了quit标志，其余条件下该数据都需要返回或销毁数据
        /// 包括：1、返回世界地图重建  2、重置并会放入对象池
        /// 只有在quit的时候，所有数据由世界场景管理销毁
        /// </summary>
        /// <param name="quit">是否退出场景</param>
        public void Clear(bool quit)
        {
            //场景没有退出，则需要回收模型
            if (!quit && ModelRoot != null)
            {
                ResourcePoolManager.Instance.ReturnObjectToPool(ModelRoot.gameObject);
            }
            ModelRoot = null;
            Data = null;
        }
    }
}
