/*
 * Keeps this object over a UI RectTransform and stretched to its width, projecting through the UI
 * camera both ways. Update recomputes only when the target's world x or width changes. It projects
 * the target to the viewport, parks this object far away whenever visibility changes, and while
 * visible places it, floors local x, pins local y to 0, keeps the saved z, and rescales it.
 */
using UnityEngine;
using Syvelio.Common;

public class UIFixFxFollow : CachedMono
{
    public RectTransform target;

    public float start = 50f;
    public float dis = 1f;
    private float posZ;

    private Camera targetCamera;
    private Camera uiCamera;

    public bool disableIfInvisible;
    private bool mIsVisible;

    private float lastPosX;
    private float lastSizeDeltaX;
    private float timeStamp;

    public void SetSize()
    {
        if (target == null)
        {
            return;
        }

        // X scale is start + width × dis, e.g. 50 + 200 × 1 = 250. Y is always 1.75.
        CachedTransform.localScale = new Vector3(start + target.sizeDelta.x * dis, 1.75f, CachedTransform.localScale.z);
    }

    private Camera GetUICamera()
    {
        return uGUI_LuaManager.GetInstance().getUICamera();
    }

    /// <summary>
    /// This parks the object on every change, including to visible, and Update places it again
    /// straight after. posZ is saved here, before the first placement.
    /// </summary>
    private void SetVisible(bool val)
    {
        mIsVisible = val;
        posZ = CachedTransform.localPosition.z;
        CachedTransform.localPosition = new Vector3(10000f, 100000f, posZ);
    }

    void Update()
    {
        if (targetCamera == null)
        {
            targetCamera = GetUICamera();
            uiCamera = GetUICamera();
        }

        if (target == null || targetCamera == null || uiCamera == null)
        {
            return;
        }

        // Changes in the target's y or height alone do not trigger an update.
        if (target.position.x == lastPosX && target.sizeDelta.x == lastSizeDeltaX)
        {
            return;
        }

        lastPosX = target.position.x;
        lastSizeDeltaX = target.sizeDelta.x;

        Vector3 pos = targetCamera.WorldToViewportPoint(target.position);

        bool visible = ((targetCamera.orthographic || pos.z > 0f) && (!disableIfInvisible || (pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f)));
        if (mIsVisible != visible)
        {
            SetVisible(visible);
        }

        if (visible)
        {
            transform.position = uiCamera.ViewportToWorldPoint(pos);
            pos = CachedTransform.localPosition;
            pos.x = Mathf.FloorToInt(pos.x);
            pos.y = 0f;
            pos.z = posZ;
            CachedTransform.localPosition = pos;

            SetSize();
        }
    }
}
