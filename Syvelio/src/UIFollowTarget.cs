/*
 * Pins this object over a target seen through a chosen camera by converting the target's viewport
 * point into the UI camera's world space. The SetFollow variants differ only in the source camera.
 * Update recomputes only when the viewport point changes, parks the object far off-screen when
 * visibility flips, and otherwise snaps its local x and y to whole units with z at 0.
 */
using UnityEngine;
using Syvelio.Scene;

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;

    public Camera targetCamera;
    public Camera uiCamera;

    public bool disableIfInvisible;
    private bool mIsVisible;
    private Transform mTrans
    {
        get { return transform; }
    }

    Vector3 lastTargetPos = Vector3.zero;

    public void SetFollow3DtoUI(GameObject pTarget)
    {
        SetFollow(pTarget, Get3DCamera());
    }

    public void SetFollow3DHometoUI(GameObject pTarget)
    {
        SetFollow(pTarget, Get3DHomeCamera());
    }

    public void SetFollowUItoUI(GameObject pTarget)
    {
        SetFollow(pTarget, GetUICamera());
    }

    public void SetFollowHomeOpCamToUI(GameObject target)
    {
        SetFollow(target, GetHomeOpCamera()); 
    }

    /// <summary>
    /// Calling Update right away places the object without waiting a frame.
    /// </summary>
    public void SetFollow(GameObject pTarget, Camera pCamera)
    {
        target = pTarget.transform;
        targetCamera = pCamera;
        uiCamera = GetUICamera();
        Update();
    }

    /// <summary>
    /// Resizes the followed target, not this object, and only when the target has a RectTransform.
    /// </summary>
    public void SetSize(Vector2 vec)
    {
        RectTransform rect1 = target.GetComponent<RectTransform>();
        if (rect1 != null)
        {
            rect1.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, vec.x);
            rect1.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, vec.y);
        }
    }

    private Camera Get3DCamera()
    {
        // A camera is found by hierarchy path. If no object exists there, GetComponent on the null
        // result throws.
        return UnityEngine.GameObject.Find("GameRoot/WorldScene/CameraRoot/Camera").GetComponent<Camera>();
    }

    private Camera Get3DHomeCamera()
    {
        return HomeSceneManager.Instance.CameraRoot.GetComponent<Camera>();
    }

    private Camera GetHomeOpCamera()
    {
        return HomeSceneManager.Instance.GetHomeOpCamera();
    }

    private Camera GetUICamera()
    {
        return UnityEngine.GameObject.Find("uGUI_Init/UGUI_MainRoot/UICamera").GetComponent<Camera>();
    }

    /// <summary>
    /// Parks the object far off-screen on every change, including to visible, and the visible
    /// branch in Update repositions it straight after.
    /// </summary>
    private void SetVisible(bool val)
    {
        mIsVisible = val;
        mTrans.gameObject.transform.localPosition = new Vector3(10000, 100000, 0);
    }

    void Update()
    {
        if (target == null || targetCamera == null || uiCamera == null)
        {
            return;
        }

        Vector3 pos = targetCamera.WorldToViewportPoint(target.position);

        // Comparing the viewport point rather than the world position also catches camera movement
        // while the target is still.
        if (lastTargetPos.x == pos.x && lastTargetPos.y == pos.y &&
            lastTargetPos.z == pos.z)
        {
            return;
        }

        lastTargetPos = pos;

        // A target counts as visible in front of a perspective camera, or always under an
        // orthographic one. With disableIfInvisible it must also lie strictly inside the viewport.
        bool visible = ((targetCamera.orthographic || pos.z > 0f) && (!disableIfInvisible || (pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f)));
        if (mIsVisible != visible)
        {
            SetVisible(visible);
        }

        if (visible)
        {
            transform.position = uiCamera.ViewportToWorldPoint(pos);
            pos = mTrans.localPosition;
            pos.x = Mathf.FloorToInt(pos.x);
            pos.y = Mathf.FloorToInt(pos.y);
            pos.z = 0;
            mTrans.localPosition = pos;
        }
    } 
}
