/*
 * Runs the world-map scene. On Awake it registers itself with the scene manager, finds the land
 * and scene roots and the cameras, adds a scene model and an input component, places the player
 * from values read out of Lua, and starts a coroutine that sends the first watch-point message to
 * the server. Camera requests from Lua go through the camera controller. When a target lies
 * outside the land coordinates next to the current one, the follow-up action is stored in
 * onEndRefreshAndLoading and runs only after the server reports that the area refresh has ended.
 * Clicks are resolved by raycasts in a fixed order: army layer first, then world cells, then
 * terrain. The result is bound to a WorldCellManager cell, and _selectedEntity is updated.
 */
using UnityEngine;
using LuaInterface;
using System.Collections;
using msg;
using Net;
using Syvelio.World.Entity;
using Syvelio.World.March;
using Syvelio.World.Atlantis;
using Syvelio.World;
using Syvelio.World.Island;
using Syvelio.World.AllianceFort;
using Syvelio.Network;
using Syvelio.Common;
using Syvelio.Scene;
using World;

/// <summary>
/// Implements IScene, so GameSceneManager can compare SceneID with the current scene. _instance is
/// assigned in Awake and is not cleared anywhere in this class, so it points to the last instance
/// that woke.
/// </summary>
public class WorldSceneManager : CachedMono, IScene
{
    private static WorldSceneManager _instance;
    public static WorldSceneManager instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Holds (-1,-1) until InitLandItem replaces it with the wrapped coordinate of the first focus
    /// target. IsInCurrentArea measures targets against this value.
    /// </summary>
    private CPoint currentLandCoord = new CPoint(-1, -1);          // 焦点土地坐标，以土地格子大小为单位                      
    public CPoint CurrentLandCoord
    {
        get { return currentLandCoord; }
    }

    /// <summary>
    /// Reads straight from the scene model, so it must not be used before InitScene has created
    /// _sceneModel.
    /// </summary>
    public CPoint WorldAreaCount
    {
        get { return _sceneModel.WorldAreaCount; }
    }

    public float AreaSize
    {
        get { return _sceneModel.AreaSize; }
    }

    private WorldSceneModel _sceneModel;     // 世界场景数据模型

    private Syvelio.Common.InputAction _inputAction;

    private WorldMapEntity _selectedEntity = null;

    private GameObject _landItemObj;
    public GameObject landRootObj
    {
        get { return _landRootObj; }
    }

    private GameObject _landRootObj;          // landroot
    protected GameObject mSceneRootGo;        // those models added at runt time will be added to this
    public GameObject SceneRootGo
    {
        get { return mSceneRootGo; }
    }

    public WorldSceneModel sceneModel
    {
        get { return _sceneModel; }
    }

    private Camera _sceneCamera;              // Camera
    public Camera sceneCamera
    {
        get { return _sceneCamera; }
    }
    private Camera opCamera;                  // OpCamera
    private Camera _entityCamera;
    private WorldCameraCtrl _cameraCtrl;

    public WorldCameraCtrl cameraCtrl
    {
        get { return _cameraCtrl; }
    }

    private GameObject cameraGroup;

    private WorldLandItem currentLandItem;
    /// <summary>
    /// Stays false until the first UpdateFocusPos. That first call builds the land item instead of
    /// moving it.
    /// </summary>
    private bool initedAroundLand;

    public SceneIDEnum SceneID
    {
        get { return SceneIDEnum.World; }
    }

    /// <summary>
    /// Used only while isEnterInstance is true, as a half-width around the player position. For
    /// example, with the player at x=1000 the camera x is clamped to [750, 1250], further bounded
    /// by 0 and worldSize.x.
    /// </summary>
    private int viewRange = 250;          // 可视范围 单位/2.1m

    #region WorldSceneManager-Interface

    /// <summary>
    /// Set by SetDragLock. While it is true, ClickAction skips normal selection and only handles
    /// world-cell hits whose entity name parses above the threshold in that method.
    /// </summary>
    private bool guideLockFlag = false;

    /// <summary>
    /// Switches GetMapLimitPos and GetCyclePos to clamping around the player. It also makes
    /// SendWatchPoint return without sending when the area changes.
    /// </summary>
    public bool isEnterInstance { get; set; }

    public int instanceViewRange
    {
        set { viewRange = value; }
    }

    /// <summary>
    /// 设置镜头拖拽计数是否可用.
    /// </summary>
    /// <param name="pEnable">是否可用.</param>
    public void UnbaleDragCount(bool pEnable)
    {
        // Forwards to the camera controller, which is null until InitScene has run.
        cameraCtrl.UnableDragCount(pEnable);
    }

    public void SetDragCount(int count)
    {
        cameraCtrl.SetDragCount(count);
    } 

    public void InitDragCountEvent(LuaInterface.LuaFunction luaFuc)
    {
        cameraCtrl.InitDragCountEvent(luaFuc);
    } 

    /// <summary>
    /// 设置地图锁定状态
    /// </summary>
    /// <param name="locked">锁定状态</param>
    public void SetDragLock(bool locked)
    {
        // The flag is stored before the UI, camera and islands are toggled, so a click arriving
        // afterwards already sees the guide mode.
        guideLockFlag = locked;
        UIWorldViewComp.Instance.SetHomeClickVisiable(!locked);
        cameraCtrl.SetLockDragFlag(locked);
        IslandManager.Instance.IslandRoot.gameObject.SetActive(!locked);

        // 隐藏邮轮，怪物
        Transform marchRoot = MarchManager.Instance.MarchRoot;
        // Unlocking sets every child of the march root active again, including any child that was
        // inactive before the lock.
        for (int i = 0; i < marchRoot.childCount; ++i)
        {
            Transform child = marchRoot.GetChild(i);
            child.gameObject.SetActive(!locked);
        }
    }

    // 外部调用的聚焦画面至指定坐标
    public void focusTarget(Vector3 pos)
    {
        // The selection is cleared even when _landRootObj is null and the camera does not move.
        UnSelectEntity();
        if (_landRootObj != null)
        {
            _cameraCtrl.focusTargetPos(pos, null);
        }
    }

    /// <summary>
    /// NoToLua keeps this overload out of the generated Lua bindings. Lua callers only reach the
    /// single-argument focusTarget, which always clears the selection.
    /// </summary>
    [NoToLua]
    public void focusTarget(Vector3 pos, bool unSelectEntity)
    {
        if (unSelectEntity)
            UnSelectEntity();
        if (_landRootObj != null)
        {
            _cameraCtrl.focusTargetPos(pos, null);
        }
    }

    // 外部调用的平滑移动镜头到指定坐标 滑动速度是固定值
    public void focusTargetWithSlide(Vector3 pos)
    {
        UnSelectEntity();
        if (_landRootObj != null)
        {
            _cameraCtrl.focusTargetPosWithSlide(pos, null);
        }
    }

    // 外部调用的平滑移动镜头到指定坐标 滑动完成时回调
    public void focusTargetWithSlideAction(Vector3 pos, LuaInterface.LuaFunction func)
    {
        UnSelectEntity();
        if (_landRootObj != null)
        {
            // Wrapping the Lua function in a C# Action lets a null func pass through without
            // failing when the slide completes.
            System.Action action = delegate()
            {
                if (func != null) func.Call();
            };
            _cameraCtrl.focusTargetPosWithSlide(pos, action);
        }
    }

    // 外部调用的摄像机视角拉扯变化(值变化的开始数值,值变化的结束数值,效果持续时间,值变化结束时的方法回调)
    public void tweenCameraSize(float valueFrom, float valueTo,float duration = 1f, LuaInterface.LuaFunction func = null)
    {
        if (_landRootObj != null)
        {
            System.Action action = delegate()
            {
                if (func != null) func.Call();
            };
            // Unlike the focus methods, this does not clear the current selection before the
            // camera size tween.
            _cameraCtrl.tweenCameraSize(valueFrom, valueTo, duration, action);
        }
    }

    // 外部调用的平滑移动镜头到指定坐标 可以指定速度
    public void focusTargetWithSlideSpeed(Vector3 pos, float speed)
    {
        UnSelectEntity();
        if (_landRootObj != null)
        {
            // Same as focusTargetWithSlide, except the caller chooses the slide speed.
            _cameraCtrl.focusTargetPosWithSlideSpeed(pos, speed, null);
        }
    }

    // 外部调用方法 聚焦到指定军队的军队模型
    public void focusArmy(string armyid)
    {
        // If the same army is already selected, the method returns early, so the camera does not
        // move again. Any other selected entity is deselected and the cell select state is
        // restored first.
        if (_selectedEntity != null && _selectedEntity.IsSelected)
        {
            if (_selectedEntity is MarchEntity)
            {
                MarchEntity curSelet = _selectedEntity as MarchEntity;
                if (curSelet.UID == armyid)
                    return;
            }

            _selectedEntity.select(false);
            WorldCellManager.Instance.ToggleSelectState(true);
        }

        MarchEntity entity = MarchManager.Instance.GetMarchEntity(armyid);
        if (entity != null && entity.Army != null && entity.Army.ArmyRoot != null)
        {
            // focusTarget calls UnSelectEntity again, which does nothing here because the previous
            // selection was already cleared above.
            focusTarget(entity.Army.ArmyRoot.position);

            entity.CellInfo.BindWorldCellObj();
            WorldCellManager.Instance.ToggleSelectState(false);

            // The selection changes only when the army and its ArmyRoot exist. If the lookup
            // fails, the old selection stays cleared and nothing new is selected.
            _selectedEntity = entity;
            entity.select(true);
        }
    }

    /// <summary>
    /// 选中指定军队
    /// </summary>
    /// <param name="armyid"></param>
    public void focusArmyWithSlide(string armyid)
    {
        // Unlike focusArmy, this binds the army's cell info but neither stores the army in
        // _selectedEntity nor calls select(true) on it.
        MarchEntity entity = MarchManager.Instance.GetMarchEntity(armyid);
        if (entity != null && entity.Army != null && entity.Army.ArmyRoot != null)
        {
            focusTargetWithSlide(entity.Army.ArmyRoot.position);

            entity.CellInfo.BindWorldCellObj();
            WorldCellManager.Instance.ToggleSelectState(false);
        }
    }

    public void ClickTarget(Vector3 pos)
    {
        // Requests are ignored while another scene is current. A null current scene still lets the
        // click through.
        if (GameSceneManager.Instance.CurrentScene != null && GameSceneManager.Instance.CurrentScene.SceneID != this.SceneID)
            return;

        UnSelectEntity();
        if (_landRootObj != null)
        {
            // If the target is within one land coordinate of the current one on each axis, its
            // entities are already loaded, so the centre click runs as soon as the camera arrives.
            // Otherwise the click waits for the server's refresh to end.
            if (IsInCurrentArea(pos))
            {
                System.Action<Vector3> act = delegate(Vector3 worldPos)
                {
                    instance.ClickActionOnScreenCenter();
                };
                _cameraCtrl.focusTargetPos(pos, act);
            }
            else
            {
                // Marks a refresh as pending. OnRetAreaEntityRefreshState later sets End, and only
                // then is the stored delegate invoked.
                AreaEntityRefreshState = AreaEntityRefreshStateEnum.Begin;

                // 自动点击
                onEndRefreshAndLoading = delegate()
                {
                    instance.ClickActionOnScreenCenter();
                    onEndRefreshAndLoading = null;
                };

                _cameraCtrl.focusTargetPos(pos, null);
            }
        }
    }

    public void ClickTargetWithAction(Vector3 pos, LuaInterface.LuaFunction func)
    {
        if (GameSceneManager.Instance.CurrentScene != null && GameSceneManager.Instance.CurrentScene.SceneID != this.SceneID)
            return;

        UnSelectEntity();
        if (_landRootObj != null)
        {
            if (IsInCurrentArea(pos))
            {
                // func must not be null, because it is called directly in both branches.
                System.Action<Vector3> act = delegate(Vector3 worldPos)
                {
                    instance.ClickActionOnScreenCenter();
                    // In this branch func receives the position reported by the camera controller.
                    // In the deferred branch it receives the requested pos.
                    func.Call(worldPos);
                };
                _cameraCtrl.focusTargetPos(pos, act);
            }
            else
            {
                AreaEntityRefreshState = AreaEntityRefreshStateEnum.Begin;

                // 自动点击
                onEndRefreshAndLoading = delegate()
                {
                    instance.ClickActionOnScreenCenter();
                    func.Call(pos);
                    onEndRefreshAndLoading = null;
                };

                _cameraCtrl.focusTargetPos(pos, null);
            }
        }
    }

    /// <summary>
    /// Both branches issue the same plain focus. Unlike the other variants, no deferred action is
    /// stored and the refresh state is left unchanged.
    /// </summary>
    public void FocusTarget(Vector3 pos)
    {
        if (GameSceneManager.Instance.CurrentScene != null && GameSceneManager.Instance.CurrentScene.SceneID != this.SceneID)
            return;

        UnSelectEntity();
        if (_landRootObj != null)
        {
            if (IsInCurrentArea(pos))
            {
                _cameraCtrl.focusTargetPos(pos, null);
            }
            else
            {
                _cameraCtrl.focusTargetPos(pos, null);
            }
        }
    }

    /// <summary>
    /// The callback is not wrapped in a null check. The in-area branch passes the camera's arrival
    /// position, and the out-of-area branch passes the requested pos after the refresh ends.
    /// </summary>
    public void FocusTargetWithAction(Vector3 pos, LuaInterface.LuaFunction func)
    {
        if (GameSceneManager.Instance.CurrentScene != null && GameSceneManager.Instance.CurrentScene.SceneID != this.SceneID)
            return;

        UnSelectEntity();
        if (_landRootObj != null)
        {
            if (IsInCurrentArea(pos))
            {
                System.Action<Vector3> act = delegate(Vector3 worldPos)
                {
                    func.Call(worldPos);
                };
                _cameraCtrl.focusTargetPos(pos, act);
            }
            else
            {
                AreaEntityRefreshState = AreaEntityRefreshStateEnum.Begin;

                // 刷新完成后回调
                onEndRefreshAndLoading = delegate()
                {
                    func.Call(pos);
                    onEndRefreshAndLoading = null;
                };

                _cameraCtrl.focusTargetPos(pos, null);
            }
        }
    }

    /// <summary>
    /// The land item is moved before the UI coordinate display is updated. The UI update is skipped
    /// when the view component is absent.
    /// </summary>
    public void UpdateFocusPos(Vector3 oldPos, Vector3 newPos)
    {
        // 更新当前焦点坐标所在地块
        UpdateLandItemCoord(oldPos, newPos);

        // 更新显示
        if (UIWorldViewComp.Instance != null)
        {
            UIWorldViewComp.Instance.UpdateFocusCoordinate(newPos);
        }
    }


    /// <summary>
    /// Converts cell coordinates to a world position, with the cell Y going into world Z. For
    /// example, cell (12, 30) gives (12·r, 0, 30·r), where r is LogicToWorldRatio.
    /// </summary>
    public void UpdatePlayerPos(int cellX, int cellY)
    {
        Vector3 pos = new Vector3(cellX * WorldSceneModel.LogicToWorldRatio, 0, cellY * WorldSceneModel.LogicToWorldRatio);
        PlayerInfo.Current.Postion = pos;
    }

    /// <summary>
    /// Set to uint.MaxValue in InitScene, so the first SendWatchPoint always sees a changed area.
    /// </summary>
    public uint CurrentAreaID
    {
        get;
        private set;
    }

    /// <summary>
    /// The area ID comes from the clamped position, while watch_x and watch_y come from the input
    /// pos divided by LogicToWorldRatio. A message is sent only when the area ID changes.
    /// </summary>
    public void SendWatchPoint(Vector3 pos)
    {
        uint inAreaID = sceneModel.getPosAreaID(instance.GetCyclePos(pos));
        pos /= WorldSceneModel.LogicToWorldRatio;

        if (CurrentAreaID != inAreaID)
        {
            // In instance mode the method returns before CurrentAreaID is updated, so the area
            // still counts as changed on the next call.
            if (this.isEnterInstance)
            {
                return;
            }

            CurrentAreaID = inAreaID;

            MSG_WatchPointRefresh_CS proto = new MSG_WatchPointRefresh_CS();
            // The casts to uint truncate toward zero. For example, a logic x of 12.7 is sent as
            // 12.
            proto.watch_x = (uint)(pos.x);  // 逻辑坐标转为服务器坐标
            proto.watch_y = (uint)(pos.z);

            // The command ID head is written before the proto body, and the finished message is
            // handed to NetManager.
            UMessage send_msg = new UMessage();
            send_msg.WriteHead((ushort)CommandID.MSG_WatchPointRefresh_CS);
            send_msg.WriteProto<MSG_WatchPointRefresh_CS>(proto);
            TSingletonMono<NetManager>.Instance.Send(send_msg);
        }
    }

    /// <summary>
    /// The check uses wrapped distance on both axes. For example, with 10 areas across, current x=9
    /// and target x=0 give a distance of 1, which counts as in the current area.
    /// </summary>
    public bool IsInCurrentArea(Vector3 pos)
    {
        CPoint landCoord = GetLandCoordByWorldPos(pos);
        CPoint diff = GetCycleDistance(landCoord, CurrentLandCoord, WorldAreaCount);
        if (diff.x <= 1 && diff.y <= 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Wrapped distance on one axis, taking the smaller of the direct gap and the gap around the
    /// edge. For example, with interval 10, a=0 and b=9 (or a=9 and b=0) this gives min(9, 1) = 1.
    /// </summary>
    private int GetCycleDistance(int a, int b, int interval)
    {
        // Assumes a and b both lie in [0, interval). Otherwise the wrapped term can become
        // negative and be returned by Min.
        return Mathf.Min(Mathf.Abs(a - b), interval - Mathf.Abs(a - b));
    }
    /// <summary>
    /// Each axis is wrapped on its own. The result is a per-axis gap, not a Euclidean distance.
    /// </summary>
    private CPoint GetCycleDistance(CPoint a, CPoint b, CPoint interval)
    {
        int diffX = GetCycleDistance(a.x, b.x, interval.x);
        int diffY = GetCycleDistance(a.y, b.y, interval.y);
        return new CPoint(diffX, diffY);
    }

    /// <summary>
    /// The model's getPosLandCoord is used here, while the land-item updates use
    /// getPosLandMapCoord.
    /// </summary>
    public CPoint GetLandCoordByWorldPos(Vector3 worldPos)
    {
        return _sceneModel.getPosLandCoord(worldPos);
    }

    public CPoint GetLandCoordByAreaID(uint areaID)
    {
        return _sceneModel.getLandCoordByAreaID(areaID);
    }

    public uint GetAreaIDByAreaCoord(CPoint areaCoord)
    {
        return sceneModel.getLandCoordAreaID(areaCoord);
    }

    public Vector3 getSceneCameraPos()
    {
        return sceneCamera.transform.position;
    }

    #endregion

    #region Monobehaviour

    /// <summary>
    /// _instance is set before InitScene, because the coroutine started there calls SendWatchPoint,
    /// which goes through the static instance.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        Syvelio.Scene.GameSceneManager.Instance.RegisterScene(this);
        Syvelio.World.Entity.EntityDataManager.Instance.Clear();
        // The subscription makes every focus-coordinate change refresh the entity data. This class
        // never removes the handler.
        WorldMiniLandManager.Instance.OnFocusCoordChanged += OnFocusCoordChanged;
        if (Syvelio.World.AllianceFort.AllianceFortAreaManager.Instance != null)
        {
            // worldPositionStays is false, so the fort root keeps its local transform under this
            // object.
            Syvelio.World.AllianceFort.AllianceFortAreaManager.Instance.FortAreaRoot.SetParent(this.CachedTransform, false);
        }
        InitScene();
    }

    private void OnFocusCoordChanged(CPoint newCoord)
    {
        Syvelio.World.Entity.EntityDataManager.Instance.Refresh();
    }

    public void Start()
    {
    }

    private void InitScene()
    {

        // 重置区域ID，保证进入世界场景一定会发送一次视野刷新消息
        CurrentAreaID = uint.MaxValue;
        // The roots must be found before the model is created, because _sceneModel.landRootObj and
        // GetCyclePos both depend on _landRootObj.
        _landRootObj = CommonUtil.myFindChild(CachedTransform, "AroundLandRoot", false).gameObject;
        _landItemObj = CommonUtil.myFindChild(_landRootObj.transform, "LandItem", false).gameObject;
        mSceneRootGo = CommonUtil.myFindChild(CachedTransform, "SceneRoot", false).gameObject;

        // The input component is added at runtime and routes input through a WorldSceneInput built
        // around this manager. EnableInput toggles its InputEnabled flag.
        _inputAction = this.CachedGameObject.AddComponent<Syvelio.Common.InputAction>();
        WorldSceneInput input = new WorldSceneInput(this);
        _inputAction.curInputMgr = input;

        // 摄像机相关
        cameraGroup = CachedTransform.Find("CameraRoot").gameObject;

        Transform cameraObject = CommonUtil.myFindChild(CachedTransform, "Camera", false);
        Transform opCameraObj = CommonUtil.myFindChild(CachedTransform, "OpCamera", false);
        _sceneCamera = cameraObject.GetComponent<Camera>();
        opCamera = opCameraObj.GetComponent<Camera>();
        _cameraCtrl = cameraObject.GetComponent<WorldCameraCtrl>();
        // _entityCamera and _sceneCamera are the same Camera component on the same object. The
        // entity and scene raycasts therefore differ only in their layer masks.
        _entityCamera = cameraObject.GetComponent<Camera>();

        // WorldModel
        _sceneModel = this.CachedGameObject.AddComponent<WorldSceneModel>();
        _sceneModel.landRootObj = _landRootObj;

        // The model is initialised before the coroutine runs, because SendWatchPoint reads area
        // IDs from it.
        _sceneModel.InitModel();

        // 玩家位置信息
        InitPlayerPos();

        // 岛屿
        IslandManager islandMgr = TSingleton<IslandManager>.Instance;
        islandMgr.RegisterEvent();

        TSingleton<MarchManager>.Instance.RegisterEvent();
        Syvelio.World.Entity.EntityDataManager.Instance.RegisterEvent();
        TSingleton<AtlantisManager>.Instance.RegisterEvent();
        WorldCellManager.Instance.ToggleSelectState(true);

        // Starting the coroutine by name requires InitMapAsync to stay an IEnumerator with exactly
        // this name.
        StartCoroutine("InitMapAsync");
    }


    /// <summary>
    /// Marches are cleared and the march config is loaded before the first watch point is sent.
    /// After one frame, Lua is notified that the world has loaded.
    /// </summary>
    public IEnumerator InitMapAsync()
    {
        MarchManager.Instance.Clear();
        MarchConfig.Instance.Init();
        SendWatchPoint(PlayerInfo.Current.CyclePosition);
        yield return null;
        LuaManager.getInstance().CallFunction("PlayerManager.OnGameWorldLoaded");
    }


    private void InitPlayerPos()
    {
        // Takes the first return value of the Lua function and parses it as uint; a non-numeric
        // value makes uint.Parse throw.
        PlayerInfo.Current.ID = uint.Parse(LuaManager.getInstance().CallFunction("PlayerManager.getCharId")[0].ToString());
        LuaInterface.LuaTable playerManager = TSingleton<LuaManager>.Instance.GetTable("PlayerManager");
        int x = int.Parse(playerManager["posx"].ToString());
        int y = int.Parse(playerManager["posy"].ToString());
        // Integer division truncates before the cell conversion. For example, posx=12345 gives
        // cell x 123.
        UpdatePlayerPos(x / 100, y / 100);
        // The table is disposed only after both fields have been read.
        playerManager.Dispose();
    }

    public void focusPlayer()
    {
        // The offset added to the stored player position is one full LogicToWorldRatio on both x
        // and z.
        var ctr = new Vector3(WorldSceneModel.LogicToWorldRatio, 0, WorldSceneModel.LogicToWorldRatio);
        focusTarget(PlayerInfo.Current.Postion + ctr); // 引导需求，要将玩家位置偏向大本正中心，挪半个格子
    }

    #endregion

    #region NGUI Input Event


    /// <summary>
    /// Ngui输入监听 选中建筑
    /// </summary>
    public void ClickAction()
    {
        // In guide mode only the world-cell layer is tested, and the previous selection is neither
        // deselected nor re-selected.
        if (guideLockFlag)// 引导屏蔽输入的时候
        {
            RaycastHit hit;
            Vector3 touchPoint = Input.mousePosition;
            Ray ray = _entityCamera.ScreenPointToRay(touchPoint);
            if (Physics.Raycast(ray, out hit, _entityCamera.farClipPlane, CommonHelper.GetLayerMask(LayerMaskName.WorldCell)))
            {
                Transform pickedGo = hit.transform;
                _selectedEntity = (WorldMapEntity)pickedGo.GetComponentInParent(typeof(WorldMapEntity));
                if (_selectedEntity == null)
                {
                    return;
                }
                int entityID = 0;
                // A name that does not parse leaves entityID at 0, so the entity is ignored.
                // _selectedEntity is still overwritten by the hit.
                int.TryParse(_selectedEntity.cachedGameObject.name, out entityID);
                if (entityID > 99999900)// 免战牌
                {
                    _selectedEntity.CellInfo.BindWorldCellObj();
                    WorldCellManager.Instance.ToggleSelectState(true);
                }
            }
            return;
        }

        // 每选取一次 就计算一下
        if (_selectedEntity)
        {
            _selectedEntity.select(false);
        }

        RaycastHit goPicked;
        Vector3 touchPos = Input.mousePosition;
        // Finishing a boss placement lets the click continue to the raycasts. Finishing a home or
        // super-pit placement consumes the click.
        if (SDK.Lib.Ctx.m_instance.DragBoss.isPutting())
            SDK.Lib.Ctx.m_instance.DragBoss.PutEnd();
        if (SDK.Lib.Ctx.m_instance.DragHome.isPutting())
        {
            SDK.Lib.Ctx.m_instance.DragHome.PutEnd();
            return;
        }
        if (SDK.Lib.Ctx.m_instance.DragSuperPit.isPutting())
        {
            SDK.Lib.Ctx.m_instance.DragSuperPit.PutEnd();
            return;
        }
        // The army layer is tested first, so a march in front of a world cell wins the click.
        Ray ray2 = _sceneCamera.ScreenPointToRay(touchPos);
        if (Physics.Raycast(ray2, out goPicked, _sceneCamera.farClipPlane, CommonHelper.GetLayerMask(LayerMaskName.Arrmy)))
        {
            Transform pickedGo = goPicked.transform;
            // Objects on the army layer need a MarchEntity on themselves or a parent for this cast
            // and the calls below.
            MarchEntity entity = (MarchEntity)pickedGo.GetComponentInParent(typeof(MarchEntity));
            _selectedEntity = entity;

            entity.CellInfo.BindWorldCellObj();
            WorldCellManager.Instance.ToggleSelectState(false);

            entity.select(true);
            return;
        }
        else
        {
            ray2 = _entityCamera.ScreenPointToRay(touchPos);
            if (Physics.Raycast(ray2, out goPicked, _entityCamera.farClipPlane, CommonHelper.GetLayerMask(LayerMaskName.WorldCell)))
            {
                Transform pickedGo = goPicked.transform;

                // Big-island hits select no entity. The shared obstacle cell is placed at the hit
                // point and then shifted by half a ratio on x and z: whatever SetPos stored, plus
                // (0.5·r, 0, 0.5·r).
                if (pickedGo.tag == "BigIsland")
                {
                    Vector3 ctr = new Vector3(WorldSceneModel.LogicToWorldRatio, 0, WorldSceneModel.LogicToWorldRatio);
                    WorldCellManager.Instance.ObstacleCell.SetPos(goPicked.point);

                    WorldCellManager.Instance.ObstacleCell.DisplayPos += ctr * 0.5f;
                    WorldCellManager.Instance.ObstacleCell.WorldPos += ctr * 0.5f;
                    WorldCellManager.Instance.ObstacleCell.BindWorldCellObj();
                    WorldCellManager.Instance.ToggleSelectState(false);
                    return;
                }

                _selectedEntity = (WorldMapEntity)pickedGo.GetComponentInParent(typeof(WorldMapEntity));
                // Hits without an entity or cell info end the click silently.
                if (_selectedEntity == null || _selectedEntity.CellInfo == null)
                {
                    return;
                }

                // Obstacle entities get the same half-ratio shifted obstacle cell as big islands,
                // but unlike them the entity is still selected below.
                if (_selectedEntity.CellInfo.CellType == WorldCellInfo.WorldCellType.Obstacle)
                {
                    Vector3 ctr = new Vector3(WorldSceneModel.LogicToWorldRatio, 0, WorldSceneModel.LogicToWorldRatio);
                    WorldCellManager.Instance.ObstacleCell.SetPos(goPicked.point);

                    WorldCellManager.Instance.ObstacleCell.DisplayPos += ctr * 0.5f;
                    WorldCellManager.Instance.ObstacleCell.WorldPos += ctr * 0.5f;
                    WorldCellManager.Instance.ObstacleCell.BindWorldCellObj();
                    WorldCellManager.Instance.ToggleSelectState(false);
                }
                else if (_selectedEntity.CellInfo.CellType != WorldCellInfo.WorldCellType.Monster && _selectedEntity.CellInfo.CellType != WorldCellInfo.WorldCellType.MonsterBoss)
                {
                    _selectedEntity.CellInfo.BindWorldCellObj();
                    WorldCellManager.Instance.ToggleSelectState(false);
                }
                else
                {
                    _selectedEntity.CellInfo.BindWorldCellObj();                    
                    WorldCellManager.Instance.ToggleSelectState(true);                     
                }

                _selectedEntity.select(true);
            }
            else
            {
                // Terrain is the last fallback. The empty cell is placed at the hit point, and
                // _selectedEntity is left unchanged.
                ray2 = _sceneCamera.ScreenPointToRay(touchPos);
                if (Physics.Raycast(ray2, out goPicked, _sceneCamera.farClipPlane, CommonHelper.GetLayerMask(LayerMaskName.LandTerrain)))
                {
                    WorldCellManager.Instance.EmptyCell.SetPos(goPicked.point);
                    WorldCellManager.Instance.EmptyCell.BindWorldCellObj();
                    WorldCellManager.Instance.ToggleSelectState(false);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same order as ClickAction but aims at the screen centre. It has no guide-lock
    /// branch, no placement handling, no big-island tag check and no CellInfo null check, and only
    /// Monster (not MonsterBoss) takes the true select state.
    /// </summary>
    public void ClickActionOnScreenCenter()
    {
        if (_selectedEntity)
        {
            _selectedEntity.select(false);
        }

        RaycastHit goPicked;
        // Integer division centres the point. For example, a width of 1334 gives x=667.
        Vector3 touchPos = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Ray ray2 = _sceneCamera.ScreenPointToRay(touchPos);
        if (Physics.Raycast(ray2, out goPicked, _sceneCamera.farClipPlane, CommonHelper.GetLayerMask(LayerMaskName.Arrmy)))
        {
            Transform pickedGo = goPicked.transform;
            MarchEntity entity = (MarchEntity)pickedGo.GetComponentInParent(typeof(MarchEntity));
            _selectedEntity = entity;
            entity.CellInfo.BindWorldCellObj();

            WorldCellManager.Instance.ToggleSelectState(false);
            entity.select(true);
            return;
        }
        else
        {
            ray2 = _entityCamera.ScreenPointToRay(touchPos);
            if (Physics.Raycast(ray2, out goPicked, _entityCamera.farClipPlane, CommonHelper.GetLayerMask(LayerMaskName.WorldCell)))
            {
                Transform pickedGo = goPicked.transform;
                _selectedEntity = (WorldMapEntity)pickedGo.GetComponentInParent(typeof(WorldMapEntity));
                if (_selectedEntity == null)
                {
                    return;
                }

                if (_selectedEntity.CellInfo.CellType == WorldCellInfo.WorldCellType.Obstacle)
                {
                    Vector3 ctr = new Vector3(WorldSceneModel.LogicToWorldRatio, 0, WorldSceneModel.LogicToWorldRatio);

                    WorldCellManager.Instance.ObstacleCell.SetPos(goPicked.point);

                    WorldCellManager.Instance.ObstacleCell.DisplayPos += ctr * 0.5f;
                    WorldCellManager.Instance.ObstacleCell.WorldPos += ctr * 0.5f;
                    WorldCellManager.Instance.ObstacleCell.BindWorldCellObj();
                    WorldCellManager.Instance.ToggleSelectState(false);
                }
                else if (_selectedEntity.CellInfo.CellType != WorldCellInfo.WorldCellType.Monster)
                {
                    _selectedEntity.CellInfo.BindWorldCellObj();

                    WorldCellManager.Instance.ToggleSelectState(false);
                }
                else
                {
                    _selectedEntity.CellInfo.BindWorldCellObj();

                    WorldCellManager.Instance.ToggleSelectState(true);
                }

                _selectedEntity.select(true);
                return;
            }
            else
            {
                ray2 = _sceneCamera.ScreenPointToRay(touchPos);
                if (Physics.Raycast(ray2, out goPicked, _sceneCamera.farClipPlane, CommonHelper.GetLayerMask(LayerMaskName.LandTerrain)))
                {
                    WorldCellManager.Instance.EmptyCell.SetPos(goPicked.point);
                    WorldCellManager.Instance.EmptyCell.BindWorldCellObj();
                    WorldCellManager.Instance.ToggleSelectState(false);
                }
            }
        }
    }

    /// <summary>
    /// Ngui输入监听 小地图点击
    /// </summary>
    /// <param name="parent"></param>
    public bool OnMiniMapBtnClick(GameObject parent)
    {
        if (parent == null)
            return false;

        // The local point is measured from the rect's pivot, so negative results are rejected
        // below. Only the area above and to the right of the pivot can trigger a focus.
        RectTransform rTransform = parent.GetComponent<RectTransform>();
        Camera cam = uGUI_LuaManager.GetInstance().getUICamera();

        Vector2 mousePos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rTransform, Input.mousePosition, cam, out mousePos))
        {
            float uiWidth = 1228.8f;
            int atlasWidth = 1200;
            // The scale is 1228.8/1200 = 1.024. For example, a local point of (512, 256) becomes
            // map pixel (500, 250).
            float pixelUnit = uiWidth / atlasWidth;

            Vector2 mapPos = mousePos / pixelUnit; // 单位 像素

            // 根据mask层实现限制触发范围
            if (mapPos.x < 0 || mapPos.x > WorldSceneModel.Map_Width)
            {
                return false;
            }
            if (mapPos.y < 0 || mapPos.y > WorldSceneModel.Map_Height)
            {
                return false;
            }

            // 将坐标还原成Unity3D坐标，如果Collider上有旋转，则这里的转换方法需要修改，直接通过Collider上没有旋转
            Vector2 pos = mapPos * WorldSceneModel.LogicToWorldRatio;
            focusTarget(new Vector3(pos.x, 0, pos.y));
            // Returns true only when the point fell inside the map bounds and a focus was issued.
            return true;
        }

        return false;
    }

    #endregion

    #region World Land View

    /// <summary>
    /// The clamp runs in land-root local space and the result is transformed back to world space.
    /// PlayerInfo's position is compared directly with the local coordinates.
    /// </summary>
    public Vector3 GetMapLimitPos(Vector3 pos)
    {
        // 将世界坐标系的点转换到局部坐标系
        pos = _landRootObj.transform.worldToLocalMatrix.MultiplyPoint(pos);

        Vector3 playerPos = GetPlayerPos(); // 游戏逻辑坐标点
        if (isEnterInstance)
        {
            pos.x = Mathf.Clamp(pos.x, Mathf.Max(playerPos.x - viewRange, 0), Mathf.Min(playerPos.x + viewRange, WorldSceneModel.worldSize.x));
            pos.z = Mathf.Clamp(pos.z, Mathf.Max(playerPos.z - viewRange, 0), Mathf.Min(playerPos.z + viewRange, WorldSceneModel.worldSize.y));
        }
        else
        {
            // Outside instance mode the whole world is allowed. For example, x=-5 clamps to 0, and
            // x above worldSize.x clamps to worldSize.x.
            pos.x = Mathf.Clamp(pos.x, 0, WorldSceneModel.worldSize.x);
            pos.z = Mathf.Clamp(pos.z, 0, WorldSceneModel.worldSize.y);
        }
        pos = _landRootObj.transform.localToWorldMatrix.MultiplyPoint(pos);
        return pos;
    }

    /// <summary>
    /// Applies the same clamp as GetMapLimitPos, using the current land root.
    /// </summary>
    public Vector3 GetCyclePos(Vector3 pos)
    {
        return GetCyclePos(pos, _landRootObj.transform);
    }

    private Vector3 GetCyclePos(Vector3 pos, Transform landRootTrans)
    {
        // 将世界坐标系的点转换到局部坐标系
        pos = landRootTrans.worldToLocalMatrix.MultiplyPoint(pos);

        Vector3 playerPos = GetPlayerPos(); // 游戏逻辑坐标点
        if (this.isEnterInstance)
        {
            pos.x = Mathf.Clamp(pos.x, Mathf.Max(playerPos.x - viewRange, 0), Mathf.Min(playerPos.x + viewRange, WorldSceneModel.worldSize.x));
            pos.z = Mathf.Clamp(pos.z, Mathf.Max(playerPos.z - viewRange, 0), Mathf.Min(playerPos.z + viewRange, WorldSceneModel.worldSize.y));
        }
        else
        {
            pos.x = Mathf.Clamp(pos.x, 0, WorldSceneModel.worldSize.x);
            pos.z = Mathf.Clamp(pos.z, 0, WorldSceneModel.worldSize.y);
        }

        // 将局部坐标系的点转换到世界坐标系
        pos = landRootTrans.localToWorldMatrix.MultiplyPoint(pos);
        return pos;
    }

    public Vector3 GetPlayerPos()
    {
        return PlayerInfo.Current.Postion;
    }

    /// <summary>
    /// 关闭或者启动主摄像机
    /// </summary>
    /// <param name="enable">Enable.</param>
    public void EnableMainCamera(bool enable)
    {
    }

    /// <summary>
    /// 获得可点击的联盟建筑物
    /// </summary>
    /// <param name="allianceId"></param>
    /// <param name="fortressId"></param>
    /// <returns></returns>
    public GameObject GetAllianceBuildGo(uint allianceId, uint fortressId)
    {
        // The method returns null until the first UpdateFocusPos has created the land item.
        if (currentLandItem == null)
        {
            return null;
        }

        // For example, allianceId 12 and fortressId 3 give 12000003. In the default unchecked
        // context, allianceId 4295 or higher wraps the uint.
        uint entityId = allianceId * 1000000 + fortressId;
        WorldMapEntity fortressEntity = currentLandItem.GetMapEntity(WorldEntityType.eAllianceFortress, entityId);
        if (fortressEntity != null)
        {
            return fortressEntity.cachedGameObject;
        }

        return null;
    }

    /// <summary>
    /// A miss returns Vector3.zero, which cannot be told apart from a real terrain hit at the
    /// origin.
    /// </summary>
    public Vector3 GetWorldPosFromScreenPos(Vector3 screenPos)
    {
        RaycastHit hit;
        Ray ray = _sceneCamera.ScreenPointToRay(screenPos);
        if (Physics.Raycast(ray, out hit, _sceneCamera.farClipPlane, CommonHelper.GetLayerMask(LayerMaskName.LandTerrain)))
        {
            return hit.point;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Returns Vector3.zero until InitScene has assigned the camera controller.
    /// </summary>
    public Vector3 GetWorldCameraFocusPos()
    {
        if (_cameraCtrl != null)
        {
            return _cameraCtrl.GetFocusPos();
        }
        return Vector3.zero;
    }


    #endregion

    #region world entity

    /// <summary>
    /// 选中Entity时使用
    /// </summary>
    /// <param name="data"></param>
    public void AttachMapEntity(EntityData data)
    {
        if (currentLandItem == null)
        {
            return;
        }
        currentLandItem.AttachMapEntity(data);
    }

    public void DetachMapEntity(EntityData data)
    {
        if (currentLandItem == null)
        {
            return;
        }
        currentLandItem.DetachMapEntity(data);
    }

    /// <summary>
    /// The reference stays in _selectedEntity, so later calls test IsSelected rather than null.
    /// </summary>
    public void UnSelectEntity()
    {
        if (_selectedEntity != null && _selectedEntity.IsSelected)
        {
            _selectedEntity.select(false);

            WorldCellManager.Instance.ToggleSelectState(true);
        }
    }

    /// <summary>
    /// Unlike UnSelectEntity, this leaves the WorldCellManager select state untouched.
    /// </summary>
    public void UnSelectEntityEx()
    {
        if (_selectedEntity != null && _selectedEntity.IsSelected)
        {
            _selectedEntity.select(false);
        }
    }

    /// <summary>
    /// 更新实体数据
    /// </summary>
    /// <param name="entityTypeNum"></param>
    /// <param name="dataList"></param>
    public void OnRetUpdateEntityData(uint entityTypeNum, LuaInterface.LuaTable dataList)
    {
        // The UI is put into loading state before the data changes. OnRetAreaEntityRefreshState
        // fires the deferred action only once IsLoading is false again.
        if (UIWorldViewComp.Instance != null)
        {
            UIWorldViewComp.Instance.SetLoadingState(true);
        }


        // The uint goes through int before the enum cast. Out-of-range numbers produce an enum
        // value with no named member.
        WorldEntityType type = (WorldEntityType)((int)entityTypeNum);
        // Invalid data of this type is cleaned up before the new list is applied.
        Syvelio.World.Entity.EntityDataManager.Instance.CleanUpInvalidData(type);
        Syvelio.World.Entity.EntityDataManager.Instance.UpdateEntityData(type, dataList);
    }

    public void RemoveEntityData(EntityData data)
    {
        Syvelio.World.Entity.EntityDataManager.Instance.RemoveEntityData(data);
    }

    /// <summary>
    /// Uses the same uint-to-enum conversion as OnRetUpdateEntityData.
    /// </summary>
    public void RemoveEntityData(uint entityTypeNum, uint id)
    {
        WorldEntityType type = (WorldEntityType)((int)entityTypeNum);
        Syvelio.World.Entity.EntityDataManager.Instance.RemoveEntityData(type, id);
    }

    /// <summary>
    /// Ignored until the land item exists.
    /// </summary>
    public void UpdateMapEntity(EntityData data)
    {
        if (currentLandItem == null)
        {
            return;
        }
        currentLandItem.UpdateMapEntity(data);
    }

    #endregion

    #region AroundLand

    /// <summary>
    /// 初始化对应的格子，加载到当前视野矩阵内
    /// </summary>
    private void InitLandItem(CPoint targetCoord)
    {
        // The flag is set first, so later UpdateLandItemCoord calls take the move path.
        initedAroundLand = true;

        CPoint landGridSize = _sceneModel.getLandGridSize();
        // currentLandCoord stores the wrapped coordinate, while the land item receives the
        // unwrapped targetCoord.
        currentLandCoord = WorldLandItem.getCycleCoord(targetCoord, landGridSize);
        currentLandItem = WorldLandItem.create(this, _landItemObj);
        currentLandItem.updateCoord(targetCoord);
        // _landItemObj serves as the template for create and is hidden afterwards.
        _landItemObj.SetActive(false);
    }

    /// <summary>
    /// 更新对应的格子
    /// </summary>
    private void UpdateLandItemCoord(Vector3 oldPos, Vector3 newPos)
    {
        CPoint oldTargetCoord = _sceneModel.getPosLandMapCoord(oldPos);
        CPoint newTargetCoord = _sceneModel.getPosLandMapCoord(newPos);
        UpdateLandItemCoord(oldTargetCoord, newTargetCoord);
    }

    /// <summary>
    /// 初始化周围视野矩阵并显示
    /// </summary>
    private void UpdateLandItemCoord(CPoint oldTargetCoord, CPoint newTargetCoord)
    {
        // On the first call oldTargetCoord is ignored and the land item is built at
        // newTargetCoord.
        if (!initedAroundLand)
        {
            InitLandItem(newTargetCoord);
            return;
        }
        else
        {
            // 判断坐标是否发生变化
            if (oldTargetCoord == newTargetCoord)
            {
                return;
            }

            if (currentLandItem == null)
            {
                return;
            }

            currentLandItem.updateCoord(newTargetCoord);
            // On this path currentLandCoord takes newTargetCoord as given, without the wrapping
            // InitLandItem applies.
            currentLandCoord = newTargetCoord;
        }
    }




    #endregion



    #region enter level camera swith

    /// <summary>
    /// 切换到world 进去镜头
    /// </summary>
    public void EnterScene()
    {
        // Workers are reset before the scene and its managers are reactivated. The world audio and
        // sea ambience are started afterwards.
        WorkerManager.Instance.ResetAllWorker();
        this.CachedGameObject.SetActive(true);
        WorldStationArmyManager.Instance.gameObject.SetActive(true);
        TSingleton<MarchManager>.Instance.SetActive(true);
        WorldCellManager.Instance.gameObject.SetActive(true);
        AudioManager.Instance.World();
        AudioManager.Instance.PlaySound("Amb_Sea");

        Syvelio.World.March.MarchSound.Instance.EnterWorldScene();

        TSingleton<IslandManager>.Instance.EnableIsland();
    }
    /// <summary>
    /// Deactivates what EnterScene activated, except the islands, and plays the ambience stop
    /// sound.
    /// </summary>
    public void LevelScene()
    {
        this.CachedGameObject.SetActive(false);
        WorldStationArmyManager.Instance.gameObject.SetActive(false);
        TSingleton<MarchManager>.Instance.SetActive(false);
        WorldCellManager.Instance.gameObject.SetActive(false);
        AudioManager.Instance.PlaySound("Amb_Sea_Stop");
    }

    #endregion

    public void OnSceneChanged(SceneIDEnum currentScene)
    {

    }

    /// <summary>
    /// Has no effect before InitScene has added the input component.
    /// </summary>
    public void EnableInput(bool enable)
    {
        if (_inputAction != null)
            _inputAction.InputEnabled = enable;
    }

    /// <summary>
    /// Has no effect before InitScene has found CameraRoot.
    /// </summary>
    public void EnableCamera(bool enable)
    {
        if (cameraGroup != null)
            cameraGroup.SetActive(enable);
    }

    /// <summary>
    /// Starts as Begin, the enum's zero value, until a focus or the server sets it.
    /// </summary>
    public AreaEntityRefreshStateEnum AreaEntityRefreshState { get; private set; }

    /// <summary>
    /// Values other than 0 and 1 cast to unnamed enum values and never match End. Without the UI
    /// component, the stored action stays pending.
    /// </summary>
    public void OnRetAreaEntityRefreshState(int state)
    {
        AreaEntityRefreshState = (AreaEntityRefreshStateEnum)state;

        if (UIWorldViewComp.Instance == null)
            return;

        if (AreaEntityRefreshState == AreaEntityRefreshStateEnum.End && UIWorldViewComp.Instance.IsLoading == false)
        {
            OnEndRefreshAndLoading();
        }
    }

    public enum AreaEntityRefreshStateEnum
    {
        Begin,
        End,
    }

    // 回调方法
    private System.Action onEndRefreshAndLoading = null;
    /// <summary>
    /// Invokes the deferred focus action at most once and then clears it. The stored delegates also
    /// set the field to null themselves, so clearing it again here has no further effect.
    /// </summary>
    public void OnEndRefreshAndLoading()
    {
        if (onEndRefreshAndLoading != null)
        {
            onEndRefreshAndLoading();
            onEndRefreshAndLoading = null;
        }
    }
}
