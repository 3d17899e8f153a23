/*
 * Computes the start and end offsets of a march line in world units by multiplying offsets given
 * in cells by WorldSceneModel.LogicToWorldRatio. A plain march uses the cell's UnitOffset at both
 * ends, and a march to an island uses the server's island offset at the end.
 */
using UnityEngine;
using World;

namespace Syvelio.World.March
{
    public partial class MarchEntity
    {
        /// <summary>
        /// 行军起点、终点相对格子左下角的偏移（世界坐标）：两端都加上 WorldCellInfo.UnitOffset。
        /// </summary>
        private void GetOffsetByMarchType(long type, out Vector3 offStart, out Vector3 offEnd)
        {
            // Both ends scale the same UnitOffset, so the start and end vectors come out equal.
            // For example, an offset of (0.5, 0, 0.5) cells with a ratio of 2 gives (1, 0, 1).
            offStart = WorldCellInfo.UnitOffset * WorldSceneModel.LogicToWorldRatio;
            offEnd = WorldCellInfo.UnitOffset * WorldSceneModel.LogicToWorldRatio;
        }

        /// <summary>
        /// 目标是岛屿时，终点加上服务器给的岛屿偏移（单位：格子），起点同普通行军。
        /// </summary>
        private void GetIslandOffsetByMarchType(long type, Vector3 islandOffset, out Vector3 offStart, out Vector3 offEnd)
        {
            offStart = WorldCellInfo.UnitOffset * WorldSceneModel.LogicToWorldRatio;
            // The end here is the scaled island offset alone, with no UnitOffset added.
            offEnd = islandOffset * WorldSceneModel.LogicToWorldRatio;
        }
    }
}
