/*
 * Holds one selectable world-map cell. It stores integer cell coordinates, a world position that
 * is either snapped or left raw, and a display position shifted by a per-cell offset that is
 * scaled by WorldSceneModel.LogicToWorldRatio. SetPos and SetSizeAndOffset both recompute
 * DisplayPos from WorldPos and the current offset, so either one can be called last.
 * BindWorldCellObj hands this object to WorldCellManager, which copies its DisplayPos and
 * CellType.
 */
using UnityEngine;

namespace World
{
    /// <summary>
    /// 世界地图上一个可选中的格子信息：格子坐标、世界坐标、显示坐标、大小和类型。
    /// WorldPos是吸附到格子左下角的世界坐标，DisplayPos再加上以格子为单位的偏移（模型中心）。
    /// </summary>
    public class WorldCellInfo
    {
        public enum WorldCellType
        {
            None,
            Empty,
            Resource,
            Castle,
            Monster,
            Army,
            Throne,
            Obstacle,
            BlackLand,
            eUndergroundPalace,
            eAllianceFortress,
            eRemains,
            MonsterBoss,
            IslandFort,
            SuperPit,
            MovingArmy,
            UnionBuild,
            ProtectTower,
        }

        public const float CellWidth = 2.5f;
        public const float CellHeight = 1.25f;

        // 2x2格子的建筑中心相对左下角的偏移，单位：格子
        private static Vector3 _unitOffset = new Vector3(1, 0, 1);
        public static Vector3 UnitOffset
        {
            get { return _unitOffset; }
            set { _unitOffset = value; }
        }

        /// <summary>
        /// Vector3 is a struct, so each cell copies UnitOffset when it is built. A later change to
        /// UnitOffset therefore affects only cells created afterwards.
        /// </summary>
        private Vector3 mOffset = UnitOffset;
        private float mSize = 1f;
        private WorldCellType mCellType = WorldCellType.None;
        private Vector3 mCellPos;

        public WorldCellInfo()
        {
        }

        public Vector3 WorldPos { get; set; }

        public Vector3 CellPos
        {
            get { return mCellPos; }
        }

        public Vector3 DisplayPos { get; set; }

        public float Size
        {
            get { return mSize; }
        }

        public WorldCellType CellType
        {
            get { return mCellType; }
        }

        public WorldMapEntity EntityOwner { get; set; }

        public void SetPos(Vector3 pos)
        {
            SetPos(pos, true);
        }

        /// <summary>
        /// isMove为true时世界坐标吸附到格子（与EntityData.SetWorldPos相同的向下取整），为false时保持原位置（移动中的部队）
        /// </summary>
        public void SetPos(Vector3 pos, bool isMove)
        {
            // CellPos is always floored, whatever isMove is.
            mCellPos = WorldCellManager.WorldPosToCellPos(pos);
            if (isMove)
            {
                // This snaps to the cell's lower corner. For example, with a ratio of 2, pos
                // (5.3,0,3.9) gives cell (2,0,1) and WorldPos (4,0,2).
                WorldPos = WorldCellManager.CellPosToWorldPos(mCellPos);
            }
            else
            {
                // The raw position is kept, so WorldPos can lie inside the cell while CellPos
                // still names that cell.
                WorldPos = pos;
            }
            // The offset is measured in cells, and multiplying by the ratio turns it into world
            // units. For example, with a ratio of 2 and an offset of (1,0,1), DisplayPos sits 2
            // units along x and z from WorldPos.
            DisplayPos = WorldPos + mOffset * WorldSceneModel.LogicToWorldRatio;
        }

        public void SetWorldCellType(WorldCellType cellType)
        {
            mCellType = cellType;
        }

        public void SetSizeAndOffset(float scale, Vector3 offset)
        {
            mSize = scale;
            mOffset = offset;
            // This uses the current WorldPos, so it is only meaningful after SetPos has been
            // called.
            DisplayPos = WorldPos + mOffset * WorldSceneModel.LogicToWorldRatio;
        }

        public void BindWorldCellObj()
        {
            WorldCellManager.Instance.BindCellInfo(this);
        }

        public Vector3 GetCellCenterWorldPos()
        {
            return DisplayPos;
        }

        public Vector3 GetSizeVector()
        {
            // Size covers x and z, while the height is fixed at 1.
            return new Vector3(mSize, 1, mSize);
        }
    }
}
