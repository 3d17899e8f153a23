/// <summary>
/// 世界实体类型。数值与Lua数据行的type字段、OnRetUpdateEntityData的entityTypeNum一致。
/// </summary>
public enum WorldEntityType
{
    /// <summary>
    /// Values start at 1, so the enum's default of 0 matches no named type.
    /// </summary>
    Home = 1,
    Resource = 2,
    Monster = 3,
    IsLand = 4,
    eAllianceFortress = 5,
    eUndergroundPalace = 6,
    MonsterBoss = 7,
    IslandFort = 8,
    SuperPit = 9,
}
