/*
 * Singleton that owns the game state machine and drives it each frame. OnCreateInstance builds the
 * GameStateManager, parents the scene loader, resource pool and network manager under Root, and
 * sets up the service host. Start loads saved settings and enters PluginInitState, after which the
 * states chain through their own Controller calls. The frame callbacks tick the state machine, the
 * Lua manager once initialised, marches and timers. Root also hosts coroutines for states and maps
 * GameStateEnum values to state types.
 */
using System.Collections;
using UnityEngine;
using LuaInterface;
using Syvelio.Common;
using Syvelio.Common.StateMachine;
using Syvelio.World.March;
using Syvelio.Scene;
using Syvelio.Res;
using Syvelio.Util;
using Syvelio.Network;
using Syvelio.Resource;
using Syvelio.Native;
using Net;
using GG.ServiceFramework;
using TORVITRO.Service;
using Syvelio.GameState;
using Syvelio.Game;

namespace Syvelio.GameState
{
    /// <summary>
    /// 游戏阶段枚举
    /// </summary>
    public enum GameStateEnum
    {
        /// <summary>
        /// Each value maps to exactly one state type in ChangeState below.
        /// </summary>
        AssetBundleInit,
        BasicManagerInit,
        GameEntryInit,
        CheckUpdate,
        PreloadResource,
        ManagerInit,
        Login,
        GameWorld,
        ManagerClear,
        QuitGame,
        PluginInit,
    }
    /// <summary>
    /// 游戏管理器，驱动游戏阶段机，提供协程与状态切换接口
    /// </summary>
    public class Root : TSingletonMono<Root>
    {
        /// <summary>
        /// 游戏阶段机(状态机framework)
        /// </summary>
        public Syvelio.Common.StateMachine.StateMachine GameStateConroller { get; private set; }

        /// <summary>
        /// 主节点
        /// </summary>
        private GameObject gameService;
        /// <summary>
        /// 手势
        /// </summary>
        private GameObject fingerGestures;
        /// <summary>
        /// 声音节点
        /// </summary>
        private GameObject audioManager;

        protected override void OnCreateInstance()
        {
            // Start, Update, OnApplicationQuit and ChangeState each skip their state-machine work
            // while this is null.
            GameStateConroller = new GameStateManager();

            // The scene loader, resource pool and network manager become children of Root with
            // worldPositionStays false.
            TSingletonMono<LoadScene>.Instance.CachedTransform.SetParent(CachedTransform, false);
            ResourcePoolManager.Instance.CachedTransform.SetParent(CachedTransform, false);
            TSingletonMono<NetManager>.Instance.CachedTransform.SetParent(CachedTransform, false);

            // The service host is built here, before Start enters PluginInitState, which runs
            // services through ServiceFactory.
            InitGameService();
        }
        /// <summary>
        /// 初始化 audioMgr
        /// </summary>
        [NoToLua]
        public void InitAudioManager()
        {
            // The null check makes repeated calls load only one AudioManager.
            if (audioManager != null)
            {
                return;
            }

            audioManager = ResourceManager.Instance.loadGameObject("Prefabs/Sound/AudioManager");
            audioManager.transform.SetParent(CachedTransform, false);
        }
        /// <summary>
        /// 初始化手势
        /// </summary>
        [NoToLua]
        public void InitFingerGestures()
        {
            // The null check makes repeated calls build only one FingerGestures object.
            if (fingerGestures != null)
            {
                return;
            }

            fingerGestures = ResourceManager.Instance.loadGameObject("Prefabs/FingerGestures/FingerGestures");

            FingerGestures fg = fingerGestures.GetComponent<FingerGestures>();

            // loadAsset returns the prefab, not an instance; only its FGMouseInputProvider
            // component is taken as the provider prefab.
            GameObject mouseInputProviderPrefab = ResourceManager.Instance.loadAsset(
                "Prefabs/FingerGestures/MouseInputProvider") as GameObject;
            FGMouseInputProvider fgMouseInputProvider =
                mouseInputProviderPrefab.GetComponent<FGMouseInputProvider>();
            fg.mouseInputProviderPrefab = fgMouseInputProvider;

            GameObject touchInputProviderPrefab = ResourceManager.Instance.loadAsset(
                "Prefabs/FingerGestures/TouchInputProvider") as GameObject;
            FGTouchInputProvider fgTouchInputProvider =
                touchInputProviderPrefab.GetComponent<FGTouchInputProvider>();
            fg.touchInputProviderPrefab = fgTouchInputProvider;

            // Both provider prefabs are assigned before Init is called, and the object is parented
            // under Root afterwards.
            fg.Init();
            fingerGestures.transform.SetParent(CachedTransform, false);
        }

        private void InitGameService()
        {
            // Builds the GameService child, whose ServiceCenter is static, reads from the
            // "Services" folder and uses the GameServiceLoader on the same object as its only
            // loader.
            gameService = new GameObject("GameService");
            gameService.transform.SetParent(CachedTransform, false);
            GameServiceLoader loader = gameService.AddComponent<GameServiceLoader>();
            ServiceCenter serviceCneter = gameService.AddComponent<ServiceCenter>();
            serviceCneter.Static = true;
            serviceCneter.ServiceFolder = "Services";
            serviceCneter.Loaders = new ServiceLoader[] { loader };
        }
        /// <summary>
        /// 初始化游戏总负责人
        /// </summary>
        void Start()
        {
            // From here on, only messages of type Error pass the default logger's filter.
            Debug.logger.filterLogType = LogType.Error;
            TSingleton<Syvelio.Util.QualityManager>.Instance.InitQuality();

            // GameParam and LoginModel are loaded before the first state, so the login states read
            // the saved server and account values.
            TSingleton<GameParam>.Instance.Load();
            TSingleton<LoginModel>.Instance.Load();

            if (GameStateConroller != null)
            {
                // Entry point of the state chain; PluginInitState moves to AssetBundleInitState
                // once its plugins report ready.
                GameStateConroller.ChangeState<PluginInitState>();
            }            
        }

        /// <summary>
        /// 开始协程工作
        /// </summary>
        /// <param name="routine"></param>
        [NoToLua]
        public void StartCoroutineJob(IEnumerator routine)
        {
            // States call this through the singleton, so Root hosts coroutines such as the login
            // send sequence and resource pool creation.
            StartCoroutine(routine);
        }

        /// <summary>
        /// 开始等待执行
        /// </summary>
        /// <param name="conditionFunc">过程执行的释放的依据</param>
        /// <param name="excuteFunc">后续要执行的动作</param>
        [NoToLua]
        public void StartCoroutineWaitUntil(System.Func<bool> conditionFunc, System.Action excuteFunc)
        {
            // excuteFunc runs once, on the first frame that conditionFunc returns true; WaitUntil
            // re-checks the condition every frame.
            StartCoroutine(CoroutineWaitUntil(conditionFunc, excuteFunc));
        }

        [NoToLua]
        private IEnumerator CoroutineWaitUntil(System.Func<bool> conditionFunc, System.Action excuteFunc)
        {
            yield return new WaitUntil(conditionFunc);

            excuteFunc();
        }
        /// <summary>
        /// 游戏状态机，try 调用 manager 刷新
        /// </summary>
        void Update()
        {
            if (GameStateConroller != null)
            {
                // The state machine receives Time.deltaTime and is ticked before the Lua manager
                // each frame.
                GameStateConroller.Update(Time.deltaTime);
            }
            //Lua 消息执行
            if (TSingleton<LuaManager>.Instance.IsInited)
            {
                TSingleton<LuaManager>.Instance.Update();              
            }

            // Forces a full garbage collection every FramesPerGC frames; with a value of 300, for
            // example, it runs at frames 300, 600, 900 and so on.
            if (Time.frameCount % Globals.FramesPerGC == 0)
            {
                System.GC.Collect();
            }
        }


        void LateUpdate()
        {
            if (TSingleton<LuaManager>.Instance.IsInited)
            {
                TSingleton<LuaManager>.Instance.LateUpdate();
            }
        }

        void FixedUpdate()
        {
            if (TSingleton<LuaManager>.Instance.IsInited)
            {
                TSingleton<LuaManager>.Instance.FixedUpdate();
            }

            // Marches and timers advance once per fixed physics step rather than once per rendered
            // frame.
            TSingleton<MarchManager>.Instance.UpdateMarchs();
            TimerManager.Instance.Tick();
        }


        void OnApplicationQuit()
        {
            if (GameStateConroller != null)
            {
                // Quit data sends ManagerClearState down its quit path, which resets managers,
                // closes the network and enters QuitGameState.
                GameStateConroller.ChangeState<ManagerClearState>
                    (ManagerClearState.ManagerClearAction.Quit);
            }
        }

        /// <summary>
        /// 状态机切换入口
        /// </summary>
        /// <param name="state"></param>
        public void ChangeState(GameStateEnum state)
        {
            // Nothing happens until the state machine exists, and a value not listed in the switch
            // is ignored.
            if (GameStateConroller == null)
            {
                return;
            }
            switch (state)
            {
                case GameStateEnum.AssetBundleInit:
                    GameStateConroller.ChangeState<AssetBundleInitState>();
                    break;
                case GameStateEnum.BasicManagerInit:
                    GameStateConroller.ChangeState<BasicManagerInitState>();
                    break;
                case GameStateEnum.GameEntryInit:
                    GameStateConroller.ChangeState<GameEntryInitState>();
                    break;
                case GameStateEnum.CheckUpdate:
                    GameStateConroller.ChangeState<CheckUpdateState>();
                    break;
                case GameStateEnum.PreloadResource:
                    GameStateConroller.ChangeState<PreloadResourceState>();
                    break;
                case GameStateEnum.ManagerInit:
                    GameStateConroller.ChangeState<ManagerInitState>();
                    break;
                case GameStateEnum.Login:
                    GameStateConroller.ChangeState<LoginState>();
                    break;
                case GameStateEnum.GameWorld:
                    GameStateConroller.ChangeState<GameWorldState>();
                    break;
                case GameStateEnum.ManagerClear:
                    // No Data is passed here, so ManagerClearState falls back to its Relogin
                    // cleanup.
                    GameStateConroller.ChangeState<ManagerClearState>();
                    break;
                case GameStateEnum.QuitGame:
                    GameStateConroller.ChangeState<QuitGameState>();
                    break;
                case GameStateEnum.PluginInit:
                    GameStateConroller.ChangeState<PluginInitState>();
                    break;
            }
        }

    }
}
