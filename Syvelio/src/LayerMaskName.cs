/// <summary>
/// 射线检测使用的层名，由CommonHelper.GetLayerMask转为层掩码
/// </summary>
public enum LayerMaskName
{
    Arrmy,
    WorldCell,
    LandTerrain,
}
