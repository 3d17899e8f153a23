/*
 * Keeps an input area above the on-screen keyboard. Each frame it takes the larger of two shares:
 * the keyboard's share of screen height, and an optional custom rect's share of canvas height. It
 * then sizes targetRectTrans to fill the canvas above that share. Start looks up the main UI root
 * canvas, and Update does nothing until it is found.
 */
using UnityEngine;

/// <summary>
/// 自动输入跟随
/// </summary>
public class UIInputUpDown : MonoBehaviour {

    public RectTransform targetRectTrans;
    // 键盘的高度
    private float height = 0;
    RectTransform customRect;

    RectTransform canvasTran;

    // Use this for initialization
    void Start () {
        if (targetRectTrans == null)
        {
            targetRectTrans = this.GetComponent<RectTransform>();
        }

        canvasTran = uGUI_Init.GetInstance().MainUIRootChild.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update() {

        if (canvasTran == null)
        {
            return;
        }

        // The custom rect only counts while it is active in the hierarchy.
        if ((customRect != null) && customRect.gameObject.activeInHierarchy)
        {
            if ((customRect.rect.size.y / canvasTran.rect.size.y) > 
                (UnityEngine.TouchScreenKeyboard.area.height / UnityEngine.Screen.height))
            {
                height = customRect.rect.size.y / canvasTran.rect.size.y;
            }
            else
            {
                height = UnityEngine.TouchScreenKeyboard.area.height / UnityEngine.Screen.height;
            }
        }
        else {
            height = UnityEngine.TouchScreenKeyboard.area.height / UnityEngine.Screen.height;
        }

        if (targetRectTrans.rect.yMax / canvasTran.rect.size.y != height)
        {
            // res is the height left above the covered share. For a 1920-unit canvas and share
            // 0.4, res is 1152, so the rect is placed 768 up from the bottom edge and 1152 tall.
            var res = canvasTran.rect.size.y * (1 - height);
            targetRectTrans.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 
            (canvasTran.rect.size.y - res), res);
        }
    }

    /// <summary>
    /// 设置移动的目标框
    /// </summary>
    public void SetTargetRectTrans(RectTransform target)
    {
        if (target == null)
        {
            return;
        }

        targetRectTrans = target;
    }

    /// <summary>
    /// 设置自定义大小
    /// </summary>
    /// <param name="customRect"></param>
    public void SetCustomRect(RectTransform customRect)
    {
        if (customRect == null)
        {
            return;
        }

        this.customRect = customRect;
    }
}
