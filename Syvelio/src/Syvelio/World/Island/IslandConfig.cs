using UnityEngine;

namespace Syvelio.World.Island
{
    /// <summary>
    /// 岛屿类型配置信息
    /// </summary>
    class IslandConfig
    {
        /// <summary>
        /// 岛屿类型
        /// </summary>
        public uint IslandType { get; set; }

        /// <summary>
        /// 模型路径
        /// </summary>
        public string ModelPath { get; set; }

        /// <summary>
        /// 漂浮岛路径
        /// </summary>
        public string BasePath { get; set; }

        /// <summary>
        /// 漂浮岛相对偏移位置，因为漂浮岛相对模型并不在同一个地方，所以需要记录其偏移量
        /// </summary>
        public Vector3 BasePosOffset { get; set; }
    }
}
