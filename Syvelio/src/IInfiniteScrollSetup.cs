using UnityEngine;
using LuaInterface;

/// <summary>
/// InfiniteScrollSystemLayout 在同一物体上查找的配置组件: 初始化时拿到 Lua 刷新函数,
/// 每个实例项首次放置时刷新, 全部放置后收尾
/// </summary>
public interface IInfiniteScrollSetup
{
	void OnInit(LuaFunction lf);

	void OnPostSetupItems();

	void OnUpdateItem(int itemCount, GameObject obj);
}
