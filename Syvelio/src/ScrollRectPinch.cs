/*
 * Pinch-zooms the content of this object's ScrollRect: while two or more touches are down, the
 * change in distance between the first two touches scales the content, clamped to
 * MinScale..MaxScale.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 双指缩放 ScrollRect 的内容: 两指间距变化按比例缩放 content, 限制在 MinScale..MaxScale
/// </summary>
public class ScrollRectPinch : MonoBehaviour
{
    public float MaxScale = 1f;
    public float MinScale = 1f;

    private float lastDistance;

    void Update()
    {
        UnityEngine.UI.ScrollRect scrollRect = GetComponent<UnityEngine.UI.ScrollRect>();
        if (scrollRect == null || scrollRect.content == null || Input.touchCount < 2)
        {
            // Zero means there was no previous frame, so a new pinch only records its distance on
            // its first frame.
            lastDistance = 0;
            return;
        }
        float distance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
        if (lastDistance > 0 && distance > 0)
        {
            float scale = Mathf.Clamp(scrollRect.content.localScale.x * distance / lastDistance, MinScale, MaxScale);
            scrollRect.content.localScale = new Vector3(scale, scale, 1f);
        }
        lastDistance = distance;
    }
}
