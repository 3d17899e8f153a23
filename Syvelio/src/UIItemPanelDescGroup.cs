/*
 * After the frame's layout finishes, scrolls the content up just far enough that this group's
 * bottom edge is no longer below the bottom of the viewport; overflow at the top is left alone.
 */
using UnityEngine;
using System.Collections;

public class UIItemPanelDescGroup : MonoBehaviour
{
    public RectTransform viewPort;
    public RectTransform content;

    private Bounds viewBounds;

    private RectTransform group;

    void Awake()
    {
        group = GetComponent<RectTransform>();
    }

    public void StartAdjustPos()
    {
        if (viewPort==null)
        {
            return;
        }
        // StartCoroutine fails on an inactive GameObject, so the call is skipped in that case.
        if (!gameObject.activeInHierarchy)
        {
            return;   
        }
        StartCoroutine(StartAdjustPosInternal());   
    }

    IEnumerator StartAdjustPosInternal()
    {
        yield return new WaitForEndOfFrame();
        viewBounds = new Bounds(viewPort.rect.center, viewPort.rect.size);
        Bounds groupBounds = RectTransformUtility.CalculateRelativeRectTransformBounds(viewPort, group);
        if(groupBounds.min.y < viewBounds.min.y)
        {
            Vector2 temp = content.anchoredPosition;
            // e.g. a group min.y of -350 against a view min.y of -300 raises the content by 50.
            temp.y += Mathf.Abs(groupBounds.min.y - viewBounds.min.y);
            content.anchoredPosition = temp;
        }
    }
}
