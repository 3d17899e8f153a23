/// <summary>
/// 通用辅助方法
/// </summary>
public static class CommonHelper
{
    /// <summary>
    /// 层名对应的层掩码：行军部队在第18层(MovingArmy)，世界格子在第12层(World)，地形在第10层(landLayer)
    /// </summary>
    public static int GetLayerMask(LayerMaskName name)
    {
        // Each LayerMaskName case returns its LayerMaskConst value unchanged.
        switch (name)
        {
            case LayerMaskName.Arrmy:
                return LayerMaskConst.MovingArmy;
            case LayerMaskName.WorldCell:
                return LayerMaskConst.World;
            case LayerMaskName.LandTerrain:
                return LayerMaskConst.landLayer;
        }
        // A name with no case gets 0, a mask with no layer bits set.
        return 0;
    }
}
