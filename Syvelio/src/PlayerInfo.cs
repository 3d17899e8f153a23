/*
 * Keeps the current player's id and position in one shared instance. CyclePosition clamps x and z
 * to WorldSceneModel.worldSize and leaves y untouched.
 */
using UnityEngine;

/// <summary>
/// 当前玩家在世界地图上的信息。Postion是玩家主城的世界坐标（格子×LogicToWorldRatio）。
/// </summary>
public class PlayerInfo
{
    private static PlayerInfo _current = new PlayerInfo();
    public static PlayerInfo Current
    {
        get { return _current; }
    }

    public uint ID { get; set; }

    public Vector3 Postion { get; set; }

    /// <summary>
    /// 限制在世界范围内的玩家位置
    /// </summary>
    public Vector3 CyclePosition
    {
        get
        {
            Vector3 pos = Postion;
            pos.x = Mathf.Clamp(pos.x, 0, WorldSceneModel.worldSize.x);
            // worldSize.y bounds z, so z=-5 yields 0.
            pos.z = Mathf.Clamp(pos.z, 0, WorldSceneModel.worldSize.y);
            return pos;
        }
    }
}
