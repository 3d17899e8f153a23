using UnityEngine;
using System.Collections;
using Syvelio.World;

/// <summary>
/// 世界地图摄像机：拖拽、缩放、惯性、聚焦、滑动、镜头尺寸缓动、拖拽锁定与计数、地图边界。
/// 挂在WorldScene的Camera上，输入由WorldSceneInput转来。焦点(屏幕中心射到地面的点)变化时，
/// 通知WorldSceneManager更新地块、WorldMiniLandManager更新3x3小地块，并发送视野点。
/// Syvelio.Common.AttackCameraController是本类的精简拷贝。
/// </summary>
public class WorldCameraCtrl : MonoBehaviour
{
    public float defaultOrthoSize = 19;

    public float dragZoomOrthoScale = 0.2f;

    public Vector2 zoomRange_Ortho = new Vector2(10, 40);

    public int _dragMoveEndSampleCount = 10;

    protected GameObject mGo = null;
    protected Transform mTrans = null;

    public GameObject cachedGameObject
    {
        get
        {
            if (mGo == null) mGo = this.gameObject;
            return mGo;
        }
    }

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null) mTrans = this.transform;
            return mTrans;
        }
    }

    public float inertiaScale = 0.7f;
    public float inertiaElasticity = 0.25f;
    public float startInertiaSpeedScale = 1;
    public float inertiaMiniMoveDis = 30;
    public float miniInertiaSpeed = 70000;

    // 滑动聚焦的默认时间
    public float slideDuration = 1f;

    //第一个触摸点的坐标
    public Vector3 mLastTouchPos = Vector3.zero;

    //与camera绑定
    private Transform _focusTrans;

    private DragPath _dragMoveStart = new DragPath();
    private DragPath[] _dragEndPath;
    private int _pathIndex = 0;
    private int _pathNodeCount = 0;

    private bool _isDrag = false;

    bool inertia = false;
    Vector3 inertiaSpeed = Vector3.zero;
    Vector3 inertiaMoveSpeed;

    #region 相机

    Camera mCamera;
    Transform mCameraTrans;

    Camera mCamera_MoveCtrl;
    Transform mCamera_MoveCtrlTrans;

    Camera mCamera_OpUILayer;

    #endregion

    #region Drag统计

    private float mapPlaneEquation; // y = 0;
    private int dragCount;
    private int dragType;
    private int dragEventMaxCount;
    private System.Action dragCountEvent;

    #endregion

    private System.Action<Vector3> focusAction;

    private bool lockDrag = false;

    private bool focusInited = false;
    private Vector3 mLastFocusPos;

    public bool isDrag { get { return _isDrag; } }

    void Start()
    {
        mCamera = cachedGameObject.GetComponent<Camera>();
        mCameraTrans = mCamera.transform;

        Transform opCameraTrans = CommonUtil.myFindChild(cachedTransform.root, "OpCamera");
        mCamera_OpUILayer = opCameraTrans != null ? opCameraTrans.GetComponent<Camera>() : mCamera;

        Ray ray = mCamera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        Vector3 touchPos = getRayHitMapPlane(ray);

        GameObject focus = new GameObject();
        focus.name = "focus";
        _focusTrans = focus.transform;
        _focusTrans.parent = cachedTransform;
        _focusTrans.position = touchPos;

        addMoveCtrlCamera();

        setOrthoSize(defaultOrthoSize);

        _dragEndPath = new DragPath[_dragMoveEndSampleCount];
        for (int i = 0; i < _dragMoveEndSampleCount; i++)
        {
            _dragEndPath[i] = new DragPath();
        }
    }

    void Update()
    {
        // 惯性
        if (inertia)
        {
            inertiaSpeed = Vector3.SmoothDamp(inertiaSpeed, Vector3.zero, ref inertiaMoveSpeed, inertiaElasticity, float.PositiveInfinity, Time.unscaledDeltaTime);
            cameraCtrl(inertiaSpeed, 0);

            if (Vector3.Distance(inertiaSpeed, Vector3.zero) < 0.01f)
            {
                inertia = false;
                inertiaSpeed = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// 焦点变化后刷新地块、小地块和视野点
    /// </summary>
    void LateUpdate()
    {
        if (_focusTrans == null || WorldSceneManager.instance == null)
        {
            return;
        }

        Vector3 focusPos = _focusTrans.position;
        if (focusInited && focusPos == mLastFocusPos)
        {
            return;
        }

        Vector3 oldPos = focusInited ? mLastFocusPos : focusPos;
        focusInited = true;
        mLastFocusPos = focusPos;

        WorldSceneManager.instance.UpdateFocusPos(oldPos, focusPos);
        WorldMiniLandManager.Instance.UpdateFocusPos(focusPos);
        WorldSceneManager.instance.SendWatchPoint(focusPos);
    }

    public bool isCameraEdge(Vector3 touchPos, out Vector3 vecDirection)
    {
        vecDirection = Vector3.zero;

        float sideOffset = 110;
        float offsetForce = 2;

        if (touchPos.x < sideOffset)
        {
            vecDirection = Vector3.left;
        }

        if (touchPos.x > Screen.width - sideOffset)
        {
            vecDirection = Vector3.right;
        }

        if (touchPos.y < sideOffset + 50)
        {
            vecDirection = Vector3.back;
        }

        if (touchPos.y > Screen.height - sideOffset - 50)
        {
            vecDirection = Vector3.forward;
        }

        vecDirection = vecDirection * offsetForce;

        return vecDirection != Vector3.zero;
    }

    private void addMoveCtrlCamera()
    {
        GameObject moveCtrlObj = new GameObject();
        moveCtrlObj.name = "Camera_MoveCtrl";
        Transform moveCtrlTrans = moveCtrlObj.transform;

        moveCtrlTrans.parent = cachedTransform;
        moveCtrlTrans.localPosition = Vector3.zero;
        moveCtrlTrans.localRotation = Quaternion.identity;
        moveCtrlTrans.localScale = Vector3.one;

        moveCtrlTrans.parent = cachedTransform.parent;

        Vector3 localPos = moveCtrlTrans.localPosition;
        localPos.x = 0;
        localPos.z = 0;
        moveCtrlTrans.localPosition = localPos;

        mCamera_MoveCtrl = moveCtrlObj.AddComponent<Camera>();
        mCamera_MoveCtrl.CopyFrom(mCamera);
        mCamera_MoveCtrl.cullingMask = 0;
        mCamera_MoveCtrl.enabled = false;

        // 斜45
        moveCtrlTrans.localRotation = Quaternion.Euler(45, 0, 0);

        mCamera_MoveCtrlTrans = mCamera_MoveCtrl.transform;
    }

    //斜角一直为45
    //deltaPos 已发生的矢量偏移值
    //zoomDelta 缩放值
    public void cameraCtrl(Vector3 deltaPos, float zoomDelta = 0, bool jump = false)
    {
        if (lockDrag)
        {
            return;
        }

        Transform trans = mCameraTrans;
        zoom_Orthographic(zoomDelta);

        if (!deltaPos.Equals(Vector3.zero))
        {
            if (jump)
            {
                trans.Translate(deltaPos, Space.World);
                ClampToMap();

                //因为WorldSceneManager发报包更新寻路有15帧延迟,所以这边要延迟一段时间再执行后续操作
                if (focusAction != null)
                {
                    StartCoroutine(AsyncClickAction());
                }
            }
            else
            {
                Quaternion euler = Quaternion.Euler(0, 45, 0);
                Vector3 calcPos = euler * -deltaPos;

                trans.Translate(calcPos, Space.World);

                if (ClampToMap())
                {
                    inertia = false;
                }
            }
        }
        else
        {
            if (focusAction != null)
            {
                focusAction = null;
            }
        }
    }

    /// <summary>
    /// 焦点超出地图范围时把摄像机拉回，返回是否碰到边界
    /// </summary>
    private bool ClampToMap()
    {
        if (_focusTrans == null || WorldSceneManager.instance == null)
        {
            return false;
        }
        Vector3 focusPos = _focusTrans.position;
        Vector3 limitPos = WorldSceneManager.instance.GetMapLimitPos(focusPos);
        limitPos.y = focusPos.y;
        if (Vector3.Distance(focusPos, limitPos) > 0.05f)
        {
            mCameraTrans.position += limitPos - focusPos;
            return true;
        }
        return false;
    }

    private void zoom_Orthographic(float zoomDelta)
    {
        if (zoomDelta == 0)
        {
            return;
        }
        zoomDelta *= dragZoomOrthoScale;
        float curSize = mCamera.orthographicSize;
        curSize += zoomDelta;
        curSize = Mathf.Clamp(curSize, zoomRange_Ortho.x, zoomRange_Ortho.y);
        setOrthoSize(curSize);
    }

    private void setOrthoSize(float size)
    {
        mCamera.orthographicSize = size;
        mCamera_MoveCtrl.orthographicSize = size;
        mCamera_OpUILayer.orthographicSize = size;
    }

    private void calcInertia()
    {
        int index = (_pathIndex - 1 + _dragMoveEndSampleCount) % _dragMoveEndSampleCount;
        DragPath end = _dragEndPath[index];

        if (Vector3.Distance(_dragMoveStart.touchPos, end.touchPos) < inertiaMiniMoveDis)
        {
            return;
        }

        DragPath start = _dragMoveStart;
        if (_pathNodeCount > _dragMoveEndSampleCount)
        {
            start = _dragEndPath[_pathIndex];
        }

        float speed = DragPath.dragSpeed(start, end);
        //低速不计算
        if (speed < miniInertiaSpeed)
        {
            return;
        }
        setInertiaState(start.touchPos, end.touchPos);
    }

    private void setInertiaState(Vector3 start, Vector3 end)
    {
        int nodeCount = Mathf.Min(_pathNodeCount, _dragMoveEndSampleCount);
        if (nodeCount < 2)
        {
            return;
        }
        inertia = true;

        Vector3 dir = -getTwoTouchWorldOffset(start, end);

        inertiaSpeed = dir / (nodeCount - 1) * inertiaScale;
        inertiaMoveSpeed = inertiaSpeed * startInertiaSpeedScale;
    }

    #region 聚焦

    public void focusTargetPos(Vector3 pos, System.Action<Vector3> action = null)
    {
        pos.y = _focusTrans.position.y;

        Vector3 offset = pos - _focusTrans.position;

        focusAction = action;

        cameraCtrl(offset, 0, true);
    }

    //带滑动效果
    public void focusTargetPosWithSlide(Vector3 pos, System.Action action = null)
    {
        cameraCtrlWithSlide(pos, slideDuration, action);
    }

    // 指定速度的滑动，时间 = 距离 / 速度
    public void focusTargetPosWithSlideSpeed(Vector3 pos, float speed, System.Action action = null)
    {
        pos.y = _focusTrans.position.y;
        float duration = speed > 0 ? Vector3.Distance(pos, _focusTrans.position) / speed : 0;
        cameraCtrlWithSlide(pos, duration, action);
    }

    private void cameraCtrlWithSlide(Vector3 Pos, float duration, System.Action action = null)
    {
        Transform trans = mCameraTrans;

        Vector3 validPos = WorldSceneManager.instance.GetMapLimitPos(CommonUtil.correctZero(Pos));
        validPos.y = _focusTrans.position.y;

        Vector3 focusOffest = validPos - _focusTrans.position;
        if (focusOffest.Equals(Vector3.zero))
        {
            if (action != null)
            {
                action();
            }
            return;
        }

        // 局部坐标下的终点
        Vector3 localPos = trans.localPosition;
        Vector3 end = trans.parent != null ? trans.parent.InverseTransformPoint(trans.position + focusOffest) : trans.position + focusOffest;

        uTweenLocalPosition tw = uTweenLocalPosition.Begin(trans.gameObject, localPos, end, duration, 0f);
        tw.method = EaseType.easeInSine;
        tw.onFinished = new UnityEngine.Events.UnityEvent();
        tw.onFinished.AddListener(() =>
        {
            DestroyImmediate(tw);
            if (action != null)
            {
                action();
            }
        });
    }

    /// <summary>
    /// 镜头尺寸从valueFrom缓动到valueTo，结束时回调
    /// </summary>
    public void tweenCameraSize(float valueFrom, float valueTo, float duration, System.Action action)
    {
        StopCoroutine("TweenCameraSizeAsync");
        StartCoroutine(TweenCameraSizeAsync(valueFrom, valueTo, duration, action));
    }

    IEnumerator TweenCameraSizeAsync(float valueFrom, float valueTo, float duration, System.Action action)
    {
        float time = 0;
        setOrthoSize(valueFrom);
        while (time < duration)
        {
            yield return null;
            time += Time.deltaTime;
            setOrthoSize(Mathf.Lerp(valueFrom, valueTo, Mathf.Clamp01(time / duration)));
        }
        setOrthoSize(valueTo);
        if (action != null)
        {
            action();
        }
    }

    #endregion

    private Vector3 getRayHitMapPlane(Ray ray)
    {
        Vector3 tmp = ray.origin + ray.direction;
        Vector3 target = ray.origin + ((mapPlaneEquation - ray.origin.y) / (tmp.y - ray.origin.y)) * ray.direction;
        return target;
    }

    //获取两个触摸点在世界空间的偏移量
    private Vector3 getTwoTouchWorldOffset(Vector3 start, Vector3 end)
    {
        Ray startRay = mCamera_MoveCtrl.ScreenPointToRay(start);
        Ray endRay = mCamera_MoveCtrl.ScreenPointToRay(end);

        Vector3 startInWorld = getRayHitMapPlane(startRay);
        Vector3 endInWorld = getRayHitMapPlane(endRay);

        return endInWorld - startInWorld;
    }

    #region 输入

    public void onTouchDown(Vector3 touchPos)
    {
        if (dragType != 0)
        {
            dragType = 1;
        }

        mLastTouchPos = touchPos;
        inertia = false;
        _isDrag = false;

        _dragMoveStart.set(touchPos, Time.timeSinceLevelLoad);
    }

    //记录拖动路径
    public void onPress(Vector3 touchPos)
    {
        mLastTouchPos = touchPos;
        _pathNodeCount++;
        _dragEndPath[_pathIndex].set(touchPos, Time.timeSinceLevelLoad);
        _pathIndex = (_pathIndex + 1) % _dragMoveEndSampleCount;
    }

    public void onDrag(Vector3 touchPos, Vector3 lastTouchPos)
    {
        if (dragType == 1)
        {
            dragType = 2;
        }

        _isDrag = true;
        mLastTouchPos = touchPos;

        //位移，世界空间
        Vector3 offsetInWorld = -getTwoTouchWorldOffset(lastTouchPos, touchPos);
        offsetInWorld.y = 0;

        if (!offsetInWorld.Equals(Vector3.zero))
        {
            cameraCtrl(offsetInWorld, 0f);
        }
    }

    public void onStretch(float delta)
    {
        if (delta != 0)
        {
            cameraCtrl(Vector3.zero, delta);
        }
    }

    public void onTouchUp(Vector3 touchPos)
    {
        if (dragType == 2)
        {
            dragType = 3;
            dragCount++;
            if (dragCount >= dragEventMaxCount && dragCountEvent != null)
            {
                dragCountEvent();
            }
        }

        calcInertia();

        _pathNodeCount = 0;
    }

    #endregion

    #region Drag统计

    /// <summary>
    /// 拖拽计数是否可用
    /// </summary>
    public void UnableDragCount(bool pEnable)
    {
        dragType = pEnable ? 1 : 0;
    }

    public void SetDragCount(int count)
    {
        dragEventMaxCount = count;
        dragCount = 0;
    }

    public void InitDragCountEvent(LuaInterface.LuaFunction luaFuc)
    {
        dragCountEvent = delegate()
        {
            if (luaFuc != null) luaFuc.Call();
        };
    }

    #endregion

    public Vector3 GetFocusPos()
    {
        return _focusTrans.position;
    }

    public Camera getOpUILayerCamera()
    {
        return mCamera_OpUILayer;
    }

    public bool isInInertia()
    {
        return inertia;
    }

    IEnumerator AsyncClickAction()
    {
        int count = 0;

        while (count < 15)
        {
            count++;
            yield return null;
        }

        if (focusAction != null)
        {
            focusAction(_focusTrans.position);
        }
        focusAction = null;
    }

    public void SetLockDragFlag(bool flag)
    {
        lockDrag = flag;
    }

    #region Path
    public class DragPath
    {
        //路径点的坐标,跟随touch
        public Vector3 touchPos;

        //路径达到此点的时间
        public float time;

        public void set(Vector3 pTouchPos, float pTime)
        {
            touchPos = pTouchPos;
            time = pTime;
        }

        public static float dragSpeed(DragPath start, DragPath end)
        {
            return (end.touchPos - start.touchPos).sqrMagnitude / (end.time - start.time);
        }
    }
    #endregion
}
