using UnityEngine;

namespace Syvelio.World.Island
{
    /// <summary>
    /// 岛屿数据
    /// </summary>
    class IslandData
    {
        /// <summary>
        /// 岛屿ID
        /// </summary>
        public uint ID { get; set; }

        /// <summary>
        /// 岛屿所属区域ID
        /// </summary>
        public uint AreaID { get; set; }

        /// <summary>
        /// 岛屿相对位置
        /// </summary>
        public Vector3 Pos { get; set; }

        /// <summary>
        /// 岛屿类型
        /// </summary>
        public uint IslandType { get; set; }

        /// <summary>
        /// 岛屿类型配置信息
        /// </summary>
        public IslandConfig Config{ get; set; }
    }
}
