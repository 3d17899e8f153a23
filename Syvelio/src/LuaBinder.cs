/*
 * Builds the Lua-visible type tree in one pass. Each Wrap.Register call adds a class table inside
 * whatever module is open at that moment, so every BeginModule must be matched by an EndModule in
 * this exact nesting order. Moving a Register call changes the Lua path its class is reached by.
 */
using LuaInterface;

/// <summary>
/// 注册全部 tolua 导出类 (*Wrap.Register), 按命名空间嵌套模块.
/// 没有导出类的基类 (WorldHomeData, CachedMono, Text) 只注册空类表, 以便子类沿基类链查到成员.
/// ulua 旧式导出 (Register(IntPtr) + LuaScriptMgr) 不在此注册.
/// </summary>
public static class LuaBinder
{
	/// <summary>
	/// Must run on a LuaState before scripts index these types; a type with no Register call here
	/// is not visible to Lua.
	/// </summary>
	public static void Bind(LuaState L)
	{
		// Opens the root module; classes registered before the first nested BeginModule sit at the
		// top level, and the final EndModule closes this root.
		L.BeginModule(null);
		AudioManagerWrap.Register(L);
		CountDownWithoutTextWrap.Register(L);
		CountDownWrap.Register(L);
		EntityDataWrap.Register(L);
		EntityPopUIWrap.Register(L);
		PutSetHomeMoveWrap.Register(L);
		PutSetMonsterBossWrap.Register(L);
		PutSetSuperPitWrap.Register(L);
		TextPicWrap.Register(L);
		UIBattleAnimViewWrap.Register(L);
		UIBeatWrap.Register(L);
		UILoadingManagerWrap.Register(L);
		UIPageEnumWrap.Register(L);
		UIPaginateWrap.Register(L);
		UIResourceWrap.Register(L);
		UITimerProgressWrap.Register(L);
		UITurntableWrap.Register(L);
		WorkerManagerWrap.Register(L);
		WorldMapEntityWrap.Register(L);
		WorldMapUndergroundPalaceWrap.Register(L);
		WorldMonsterBossDataWrap.Register(L);
		WorldMonsterDataWrap.Register(L);
		WorldResourceDataWrap.Register(L);
		WorldSceneManagerWrap.Register(L);
		WorldTrackRoadManagerWrap.Register(L);
		uGUI_LuaManagerWrap.Register(L);
		uTweenerWrap.Register(L);
		L.BeginClass(typeof(WorldHomeData), typeof(EntityData));
		L.EndClass();
		// GG.ServiceFramework and GG.Service are sibling modules: each inner EndModule closes one
		// before the next opens, and the EndModule right after Service closes GG.
		L.BeginModule("GG");
		L.BeginModule("ServiceFramework");
		GG_ServiceFramework_TaskWrap.Register(L);
		GG_ServiceFramework_CompletedTaskWrap.Register(L);
		GG_ServiceFramework_ServiceTaskWrap.Register(L);
		L.EndModule();
		L.BeginModule("Service");
		GG_Service_ClientCollectorWrap.Register(L);
		GG_Service_ClientInfoPackWrap.Register(L);
		GG_Service_GeoQueryWrap.Register(L);
		L.EndModule();
		L.EndModule();
		// SDK.Lib holds the context and settings wrappers; both modules close before Syvelio
		// opens.
		L.BeginModule("SDK");
		L.BeginModule("Lib");
		SDK_Lib_CtxWrap.Register(L);
		SDK_Lib_SystemSettingWrap.Register(L);
		L.EndModule();
		L.EndModule();
		// Syvelio stays open across Common, GameState, Home, Scene, UI and World, and closes only
		// after World.Island and World.March are closed.
		L.BeginModule("Syvelio");
		Syvelio_PushManagerWrap.Register(L);
		L.BeginModule("Common");
		Syvelio_Common_CSharpInterfaceWrap.Register(L);
		Syvelio_Common_LocalSystemSaveDataWrap.Register(L);
		Syvelio_Common_TimerManagerWrap.Register(L);
		L.BeginClass(typeof(Syvelio.Common.CachedMono), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
		L.EndModule();
		L.BeginModule("GameState");
		Syvelio_GameState_GameStateEnumWrap.Register(L);
		L.EndModule();
		L.BeginModule("Home");
		Syvelio_Home_BuildingEntityWrap.Register(L);
		L.EndModule();
		L.BeginModule("Scene");
		Syvelio_Scene_GameSceneManagerWrap.Register(L);
		Syvelio_Scene_HomeSceneManagerWrap.Register(L);
		Syvelio_Scene_SceneIDEnumWrap.Register(L);
		L.EndModule();
		L.BeginModule("UI");
		L.BeginModule("UIPartEmit");
		Syvelio_UI_UIPartEmit_UIPartEmitterManagerWrap.Register(L);
		L.EndModule();
		L.EndModule();
		L.BeginModule("World");
		L.BeginModule("Island");
		Syvelio_World_Island_WorldMapIslandFortWrap.Register(L);
		L.EndModule();
		L.BeginModule("March");
		Syvelio_World_March_MarchArmyWrap.Register(L);
		Syvelio_World_March_MarchManagerWrap.Register(L);
		Syvelio_World_March_MarchTrackRoadWrap.Register(L);
		L.EndModule();
		L.EndModule();
		L.EndModule();
		// The nested UnityEngine.UI modules mirror the C# namespace, so Lua reaches the empty Text
		// table as UnityEngine.UI.Text.
		L.BeginModule("UnityEngine");
		L.BeginModule("UI");
		L.BeginClass(typeof(UnityEngine.UI.Text), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
		L.EndModule();
		L.EndModule();
		// This World module is top level and separate from Syvelio.World. The nested WorldCellInfo
		// module holds the WorldCellType enum, so Lua reads it as
		// World.WorldCellInfo.WorldCellType.
		L.BeginModule("World");
		World_WorldCellInfoWrap.Register(L);
		L.BeginModule("WorldCellInfo");
		World_WorldCellInfo_WorldCellTypeWrap.Register(L);
		L.EndModule();
		World_WorldCellManagerWrap.Register(L);
		World_WorldMapStationArmyWrap.Register(L);
		World_WorldMapThroneFactoryWrap.Register(L);
		World_WorldStationArmyManagerWrap.Register(L);
		L.EndModule();
		// Closes the root module opened at the top of the method.
		L.EndModule();
	}
}
