using System;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

/// <summary>
/// UI层接收手指滑动等Event指令
/// </summary>
public class UIFingerEventBridge : MonoBehaviour
{
    //////////////////轻扫/////////////////////////
    /// <summary>
    /// 轻扫
    /// </summary>
    public bool enableSwipe = false;
    /// <summary>
    /// 轻扫识别器
    /// </summary>
    public SwipeRecognizer swipeRecognizer;
    /// <summary>
    /// 轻扫回调事件
    /// </summary>
    Action<UISwipeDirection> swipeAction;
    //////////////////轻扫/////////////////////////

    /////////////////拖拽/////////////////////////
    /// <summary>
    /// 拖拽
    /// </summary>
    public bool enableDrag = false;
    /// <summary>
    /// 拖拽识别器
    /// </summary>
    public DragRecognizer dragRecognizer;
    /// <summary>
    /// 拖拽回调事件
    /// </summary>
    Action<Vector2> dragAction;
    /////////////////拖拽/////////////////////////

    /// <summary>
    /// 设置轻扫方法
    /// </summary>
    /// <param name="func"></param>
    public void SetSwipeAction(LuaFunction func) {
        // Only the latest Lua function is kept; a second call replaces the first.
        swipeAction = delegate (UISwipeDirection direction) {
            func.Call(direction);
        };
    }

    /// <summary>
    /// 设置拖拽方法
    /// </summary>
    /// <param name="func"></param>
    public void SetDragAction(LuaFunction func) {
        // dragAction is stored but never invoked: the drag handler only logs the total move.
        dragAction = delegate (Vector2 totalMove)
        {
            func.Call(totalMove);
        };
    }

    // Use this for initialization
    void Start()
    {
        // Handlers are hooked once in Start, so switching enableSwipe or enableDrag or assigning a
        // recognizer later has no effect.
        if (enableSwipe && swipeRecognizer != null)
        {
            swipeRecognizer.OnGesture += SwipeRecognizer_OnGesture;
        }

        if (enableDrag && dragRecognizer != null) {
            dragRecognizer.OnGesture += DragRecognizer_OnGesture;
        }
    }

    private void DragRecognizer_OnGesture(DragGesture gesture)
    {
        Debug.Log(gesture.TotalMove.ToString());
    }

    private void SwipeRecognizer_OnGesture(SwipeGesture gesture)
    {
        // This cast relies on UISwipeDirection using the same numeric values as the recognizer's
        // direction enum.
        UISwipeDirection direction = (UISwipeDirection)gesture.Direction;

        // A swipe that arrives before SetSwipeAction is called is dropped.
        if (swipeAction != null)
            swipeAction(direction);
    }
}
