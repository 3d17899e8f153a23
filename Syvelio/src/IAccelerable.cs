/// <summary>
/// 可加速的对象: timefact 为时间倍率 (UIBattleAnimView 用它加快战斗表现)
/// </summary>
public interface IAccelerable
{
	float timefact { get; set; }
}
