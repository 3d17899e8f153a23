/*
 * Tears down game-wide managers and singletons for a relogin, account or server switch, language
 * switch, lost connection or quit, then routes to the state that rebuilds them. The action comes
 * from the state's Data and defaults to Relogin when Data is not a ManagerClearAction. Except for
 * Quit, each branch picks nextState, loads the "mainGameLoad" scene and lets OnLoadSceneCompleted
 * make the switch. That handler is subscribed in OnEnter and removed in OnExit. Quit changes to
 * QuitGameState directly.
 */
using Syvelio.Common.StateMachine;
using Syvelio.UI;
using Syvelio.Resource.Config;
using Syvelio.Resource;
using Syvelio.Scene;
using Syvelio.Common;
using Syvelio.Network;
using Syvelio.World;
using Syvelio.World.Island;
using Syvelio.World.Atlantis;
using Syvelio.World.March;
using Syvelio.World.AllianceFort;
using Syvelio.UI.UIFloat;
using Syvelio.UI.UIPartEmit;
using Syvelio.Res;

namespace Syvelio.GameState
{
    //游戏过程中的 选择服务器 登出 等清理操作状态，需要清除之前的相关数据
    public class ManagerClearState : State
    {
        //清理类型
        public enum ManagerClearAction
        {
            /// <summary>
            /// LostConnection, Relogin, SwitchAccount and SwitchServer share one cleanup path;
            /// SwitchLanguage and Quit each have their own.
            /// </summary>
            LostConnection,
            Relogin,
            SwitchAccount,
            SwitchServer,
            SwitchLanguage,
            Quit,
        }

        /// <summary>
        /// The state to enter once "mainGameLoad" finishes loading; it is null when no switch is
        /// pending.
        /// </summary>
        private State nextState;

        public ManagerClearState()
            : base()
        {
            
        }

        protected override void OnEnter()
        {
            // Subscribing before any scene load starts means the completion of the load requested
            // below is not missed.
            TSingletonMono<LoadScene>.Instance.OnLoadSceneCompleted += OnLoadSceneCompleted;

            ManagerClearAction clearAction = ManagerClearAction.Relogin;
            // Root.ChangeState(GameStateEnum.ManagerClear) passes no Data, so that route takes the
            // Relogin cleanup.
            if (Data != null && Data is ManagerClearAction)
            {
                clearAction = (ManagerClearAction)Data;
            }

            switch (clearAction)
            {
                case ManagerClearAction.LostConnection:
                case ManagerClearAction.Relogin:
                case ManagerClearAction.SwitchAccount:
                case ManagerClearAction.SwitchServer:

                    
                    // Input is turned off first. Lua and the UI root are then reset and
                    // initialised again before the rest is cleared, so the next state starts with
                    // fresh Lua and UI instances.
                    GameSceneManager.Instance.EnableCurrentSceneInput(false);
                    TSingleton<LuaManager>.TryResetInstance();
                    TSingleton<LuaManager>.Instance.InitLua();

                    TSingletonMono<uGUI_Init>.TryResetInstance();
                    TSingletonMono<uGUI_Init>.Instance.InitUGUI();

                    TSingleton<UIFloatItemManager>.TryResetInstance();
                    TSingleton<UIPartEmitterManager>.TryResetInstance();
                    TSingleton<WorldMiniLandManager>.TryResetInstance();
                    TimerManager.Instance.Clear();
                    WorldTrackRoadManager.Instance.Clear();
                    TSingleton<IslandManager>.TryResetInstance();
                    TSingleton<AtlantisManager>.TryResetInstance();
                    TSingleton<MarchManager>.Instance.Clear();
                    GameSceneManager.Instance.Clear();
                    // HomeSceneManager is cleared only when an instance exists, and
                    // WorldCellManager is uninitialised only when HasInstance reports one.
                    if (HomeSceneManager.Instance != null)
                    {
                        HomeSceneManager.Instance.Clear();
                    }
                    if (global::World.WorldCellManager.HasInstance())
                    {
                        global::World.WorldCellManager.Instance.UnInit();
                    }
                    TSingleton<AllianceFortAreaManager>.TryResetInstance();

                    // The network is closed after every game-side manager has been cleared.
                    TSingletonMono<NetManager>.Instance.Close();
                    // These four actions skip resource preloading and resume at ManagerInitState,
                    // taken from the object pool as a unique instance, which then goes on to
                    // platform login.
                    nextState = TSingleton<ObjectPool>.Instance.GetUnique<ManagerInitState>();

                    // The switch happens in OnLoadSceneCompleted, not here. nextState is assigned
                    // before this call, so it is already in place whenever the completion event
                    // arrives.
                    TSingletonMono<LoadScene>.Instance.LoadSceneSync("mainGameLoad");
                    break;
                case ManagerClearAction.SwitchLanguage:
                    
                    // Same cleanup as the shared path, plus the resource pool is cleared. The next
                    // state is PreloadResourceState, which reloads config and rebuilds the pool
                    // before moving on to ManagerInitState.
                    GameSceneManager.Instance.EnableCurrentSceneInput(false);
                    TSingleton<LuaManager>.TryResetInstance();
                    TSingleton<LuaManager>.Instance.InitLua();

                    TSingletonMono<uGUI_Init>.TryResetInstance();
                    TSingletonMono<uGUI_Init>.Instance.InitUGUI();

                    TSingleton<UIFloatItemManager>.TryResetInstance();
                    TSingleton<UIPartEmitterManager>.TryResetInstance();
                    TSingleton<WorldMiniLandManager>.TryResetInstance();
                    TimerManager.Instance.Clear();
                    WorldTrackRoadManager.Instance.Clear();
                    TSingleton<IslandManager>.TryResetInstance();
                    TSingleton<AtlantisManager>.TryResetInstance();
                    TSingleton<MarchManager>.Instance.Clear();
                    GameSceneManager.Instance.Clear();
                    if (HomeSceneManager.Instance != null)
                    {
                        HomeSceneManager.Instance.Clear();
                    }
                    if (global::World.WorldCellManager.HasInstance())
                    {
                        global::World.WorldCellManager.Instance.UnInit();
                    }
                    TSingleton<AllianceFortAreaManager>.TryResetInstance();

                    // Only this path drops pooled resources, matching the preload that follows it.
                    ResourcePoolManager.Instance.ClearPool();

                    TSingletonMono<NetManager>.Instance.Close();
                    nextState = TSingleton<ObjectPool>.Instance.GetUnique<PreloadResourceState>();

                    TSingletonMono<LoadScene>.Instance.LoadSceneSync("mainGameLoad");
                    break;
                case ManagerClearAction.Quit:
                    // Quit resets Lua and the UI root without initialising them again, also
                    // deletes the AssetBundleManager instance, and loads no scene.
                    GameSceneManager.Instance.EnableCurrentSceneInput(false);
                    TSingleton<LuaManager>.TryResetInstance();
                    TSingletonMono<uGUI_Init>.TryResetInstance();
                    AssetBundleManager.DeleteInstance();

                    TSingleton<UIFloatItemManager>.TryResetInstance();
                    TSingleton<UIPartEmitterManager>.TryResetInstance();
                    TSingleton<WorldMiniLandManager>.TryResetInstance();
                    TimerManager.Instance.Clear();
                    WorldTrackRoadManager.Instance.Clear();
                    TSingleton<IslandManager>.TryResetInstance();
                    TSingleton<AtlantisManager>.TryResetInstance();
                    TSingleton<MarchManager>.Instance.Clear();
                    GameSceneManager.Instance.Clear();
                    if (HomeSceneManager.Instance != null)
                    {
                        HomeSceneManager.Instance.Clear();
                    }
                    if (global::World.WorldCellManager.HasInstance())
                    {
                        global::World.WorldCellManager.Instance.UnInit();
                    }
                    TSingleton<AllianceFortAreaManager>.TryResetInstance();

                    TSingletonMono<NetManager>.Instance.Close();

                    // nextState is not set on this path, so a later "mainGameLoad" completion
                    // triggers no switch from here.
                    Controller.ChangeState<QuitGameState>();
                    break;
                default:
                    break;
            }
        }

        protected override void OnExit()
        {
            // Unsubscribing keeps scene loads that happen during other states from reaching this
            // handler.
            TSingletonMono<LoadScene>.Instance.OnLoadSceneCompleted -= OnLoadSceneCompleted;
        }

        private void OnLoadSceneCompleted(string sceneName)
        {        
            // Other scenes are ignored. Clearing nextState after the switch keeps a repeated
            // completion of the same scene from switching again.
            if (sceneName == "mainGameLoad" && nextState != null)
            {
                Controller.ChangeState(nextState);
                nextState = null;
            }

        }

    }
}
