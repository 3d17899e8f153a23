/*
 * Extends AttackCameraController for the world map. LateUpdate compares the focus point with the
 * one seen last time. When it changes, it informs WorldSceneManager (old and new focus),
 * WorldMiniLandManager and the watch-point sender. ClampCameraPos shifts the camera by the same
 * vector that would bring the focus back to the map limit. The lower-case input methods forward to
 * the base handlers. The remaining public methods add speed-based slides, an orthographic size
 * tween and drag-count settings.
 */
using UnityEngine;
using System.Collections;
using Syvelio.Common;
using Syvelio.World;

/// <summary>
/// 世界地图摄像机：拖拽、缩放、惯性、聚焦、滑动继承自AttackCameraController。
/// 这里只有世界地图多出来的部分：WorldSceneInput转来的小写输入、焦点变化时通知
/// WorldSceneManager更新地块、WorldMiniLandManager更新3x3小地块并发送视野点、地图边界、
/// 指定速度的滑动、镜头尺寸缓动和拖拽计数。
/// </summary>
public class WorldCameraCtrl : AttackCameraController
{
    private bool focusInited = false;
    private Vector3 mLastFocusPos;

    /// <summary>
    /// 焦点变化后刷新地块、小地块和视野点
    /// </summary>
    void LateUpdate()
    {
        // Nothing is recorded while the focus or the scene manager is missing, so the first valid
        // frame still counts as the first.
        if (!IsFocusTransformAvailable() || WorldSceneManager.instance == null)
        {
            return;
        }

        Vector3 focusPos = GetFocusPos();
        if (focusInited && focusPos == mLastFocusPos)
        {
            return;
        }

        // On the first frame the old and new points are equal, so the scene manager sees no
        // movement.
        Vector3 oldPos = focusInited ? mLastFocusPos : focusPos;
        focusInited = true;
        mLastFocusPos = focusPos;

        WorldSceneManager.instance.UpdateFocusPos(oldPos, focusPos);
        WorldMiniLandManager.Instance.UpdateFocusPos(focusPos);
        WorldSceneManager.instance.SendWatchPoint(focusPos);
    }

    // 地图边界：焦点超出地图范围时把摄像机拉回
    protected override Vector3 ClampCameraPos(Vector3 pos, out bool stop)
    {
        Vector3 focusPos = GetFocusPos();
        Vector3 limitPos = WorldSceneManager.instance.GetMapLimitPos(focusPos);
        limitPos.y = focusPos.y;
        // The limit's y is replaced with the focus y, so only the horizontal distance matters.
        // stop is true when the focus had to move more than 0.05 units.
        stop = Vector3.Distance(focusPos, limitPos) > 0.05f;
        // For example, a focus at (10,0,5) limited to (8,0,5) moves pos by (-2,0,0).
        return pos + limitPos - focusPos;
    }

    // 世界里是否点击屏幕中心由WorldSceneManager决定(ClickTarget)，这里只等15帧后回调
    protected override IEnumerator AsyncClickAction()
    {
        // Waits 15 frames, then calls focusAction once with the current focus and clears it.
        for (int count = 0; count < 15; count++)
        {
            yield return null;
        }

        if (focusAction != null)
        {
            focusAction(GetFocusPos());
        }
        focusAction = null;
    }

    public void cameraCtrl(Vector3 deltaPos)
    {
        cameraCtrl(deltaPos, 0);
    }

    // 指定速度的滑动，时间 = 距离 / 速度
    public void focusTargetPosWithSlideSpeed(Vector3 pos, float speed, System.Action action = null)
    {
        // The target takes the focus height, so only the horizontal distance sets the duration.
        pos.y = GetFocusPos().y;
        float dis = Vector3.Distance(pos, GetFocusPos());
        focusTargetPosWithSlide(pos, action);

        uTweenLocalPosition tw = getLandCam().GetComponent<uTweenLocalPosition>();
        if (tw != null && speed > 0)
        {
            // Sets the land camera tween's duration from distance and speed. For example, 20 units
            // at speed 10 gives 2 seconds. A speed of 0 or less leaves the duration untouched.
            tw.duration = dis / speed;
        }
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
            // Clamp01 stops the size from overshooting valueTo when the last frame's time passes
            // duration.
            setOrthoSize(Mathf.Lerp(valueFrom, valueTo, Mathf.Clamp01(time / duration)));
        }
        // The exact end value is set even when duration is 0 or less and the loop never runs.
        setOrthoSize(valueTo);
        if (action != null)
        {
            action();
        }
    }

    #region 输入

    public void onTouchDown(Vector3 touchPos)
    {
        OnTouchDown(touchPos);
    }

    public void onPress(Vector3 touchPos)
    {
        mLastTouchPos = touchPos;
        OnPress(touchPos);
    }

    public void onDrag(Vector3 touchPos, Vector3 lastTouchPos)
    {
        OnDrag(touchPos, lastTouchPos);
    }

    public void onStretch(float delta)
    {
        OnStretch(delta);
    }

    public void onTouchUp(Vector3 touchPos)
    {
        OnTouchUp(touchPos);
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
        // The counter is reset, so the new limit is counted from zero.
        dragCount = 0;
    }

    public void InitDragCountEvent(LuaInterface.LuaFunction luaFuc)
    {
        // The Lua function is captured and called with no arguments each time dragCountEvent
        // fires. A null function makes the event do nothing.
        dragCountEvent = delegate()
        {
            if (luaFuc != null) luaFuc.Call();
        };
    }

    #endregion
}
