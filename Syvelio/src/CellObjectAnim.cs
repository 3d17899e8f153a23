/*
 * Shows or hides this object and can play an open or close animation through Animator triggers,
 * while tracking its own visibility flag. Opening sets the flag at once. Closing clears the flag
 * first, and the actual hide happens later in CloseKeyEvent, which CommonUtil.HideGameObject
 * carries out.
 */
using UnityEngine;

public class CellObjectAnim : MonoBehaviour
{
    public Animator AnimController;
    private int openTrigger;
    private int closeTrigger;
    private bool visible;
    public bool IsVisible
    {
        get { return visible; }
    }

    private void Awake()
    {
        // The flag starts from the object's active state, so the first Show call compares against
        // what is actually on screen; Show returns early when asked for the state it already
        // holds.
        visible = gameObject.activeSelf;
        openTrigger = Animator.StringToHash("open");
        closeTrigger = Animator.StringToHash("close");
    }

    public void Show(bool show, bool withAnim = true)
    {
        if (show == visible) return;
        if (show)
        {
            if (withAnim)
            {
                AnimController.SetTrigger(openTrigger);
            }
            visible = true;
        }
        else
        {
            // visible turns false now; the close clip hides the object through CloseKeyEvent.
            visible = false;
            if (withAnim)
            {
                AnimController.SetTrigger(closeTrigger);
            }
            else
            {
                // 直接执行回调
                CloseKeyEvent();
            }
        }
    }

    // 关闭动画的最后一帧回调
    void CloseKeyEvent()
    {
        // If Show(true) runs after the close trigger but before this callback, visible is true
        // again and the hide is skipped.
        if (visible) return;
        CommonUtil.HideGameObject(transform);
        visible = false;
    }
}
