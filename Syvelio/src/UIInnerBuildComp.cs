/*
 * Drives the home scene's scroll view. Dragging the home camera calls Play(true) on every
 * slideList object's position and canvas-alpha tweens, and ending the drag calls Play(false). Init
 * sets the ScrollRectPinch zoom limits and those tween durations. NaviToChild tweens Content so a
 * child's centre lines up with the mask's centre, and Navigate tweens it to a given position.
 * Start must run before NaviToChild because it caches the ScrollRect transform used for the
 * conversions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Syvelio.Scene;

public class UIInnerBuildComp : MonoBehaviour
{
    public ScrollRect MainScrollRect;
    RectTransform CacheScrollTransform;
    public RectTransform Content;
    public RectTransform MaskTransform;
    public List<GameObject> slideList = new List<GameObject>();
    public float smoothTime = 0.35f;

    // Use this for initialization
    void Start()
    {
        CacheScrollTransform = MainScrollRect.transform as RectTransform;
        // These assignments replace any handlers the camera controller held, and the parameterless
        // anonymous delegates ignore the arguments of the callback.
        HomeSceneManager.Instance.CameraController.funDradEnd = delegate { OnDragEnd(null); };
        HomeSceneManager.Instance.CameraController.funDrag = delegate { OnDragBegin(null); };
    }

    public void Init(float smoothTime, float scaleMin, float scaleMax, float tweenTime)
    {
        this.smoothTime = smoothTime;
        if (MainScrollRect != null)
        {
            // The result is used without a null check, so the ScrollRect must carry a
            // ScrollRectPinch.
            ScrollRectPinch sp = MainScrollRect.gameObject.GetComponent<ScrollRectPinch>();
            sp.MaxScale = scaleMax;
            sp.MinScale = scaleMin;
        }

        slideList.ForEach(delegate (GameObject item)
        {
            // Null slots in slideList are skipped here and in PlayTween.
            if (item == null)
                return;

            uTweenPosition mUtweenPosition = item.GetComponent<uTweenPosition>();
            if (mUtweenPosition != null)
            {
                mUtweenPosition.duration = tweenTime;
            }
            
            uTweenCanvasAlpha mUtweenAlpha = item.GetComponent<uTweenCanvasAlpha>();
            if (mUtweenAlpha != null)
            {
                mUtweenAlpha.duration = tweenTime;
            }
        });
    }

    private void OnDragBegin(GameObject go)
    {
        slideList.ForEach(delegate (GameObject item) {
            PlayTween(item, true);
        });
    }

    private void OnDragEnd(GameObject go)
    {
        slideList.ForEach(delegate (GameObject item) {
            PlayTween(item, false);
        });
    }

    private void PlayTween(GameObject go, bool play)
    {
        if (go == null)
        {
            return;
        }

        uTweenPosition mUtweenPosition = go.GetComponent<uTweenPosition>();
        if (mUtweenPosition != null)
        {
            mUtweenPosition.Play(play);
        }

        uTweenCanvasAlpha mUtweenAlpha = go.GetComponent<uTweenCanvasAlpha>();
        if (mUtweenAlpha != null)
        {
            mUtweenAlpha.Play(play);
        }
    }

    public void NaviToChild(GameObject go)
    {
        RectTransform RTtf = go.GetComponent<RectTransform>();


        // Both centres are expressed in the ScrollRect's local space so their difference is the
        // shift to add to Content. A child centre at (300, 100) against a mask centre at (0, 0)
        // gives (-300, -100).
        Vector3 childWPos = GetWorldPointInWidget(CacheScrollTransform, GetWidgetWorldPoint(RTtf));
        Vector3 maskWPos = GetWorldPointInWidget(CacheScrollTransform, GetWidgetWorldPoint(MaskTransform));

        Vector3 detaPos = maskWPos - childWPos;

        // Depth is dropped, and axes the ScrollRect cannot scroll are zeroed, so Content moves
        // only along enabled directions.
        detaPos.z = 0;
        
        if (!MainScrollRect.horizontal)
        {
            detaPos.x = 0;
        }

        if (!MainScrollRect.vertical)
        {
            detaPos.y = 0;
        }


        var newPos = Content.anchoredPosition3D + detaPos;
        
        uTweenPosition.Begin(Content.gameObject, Content.anchoredPosition3D, newPos, smoothTime, 0);
    }

    private Vector3 GetWidgetWorldPoint(RectTransform target)
    {
        // The offset moves from the pivot to the rect's centre. For example, pivot (0, 0) with
        // size 200×100 adds (100, 50). That point is then taken to world space through the parent,
        // so target must have one.
        var pivotOffset = new Vector3(
                    (0.5f - target.pivot.x) * target.rect.size.x,
                    (0.5f - target.pivot.y) * target.rect.size.y,
                    0f);
        var localPosition = target.localPosition + pivotOffset;
        return target.parent.TransformPoint(localPosition);
    }

    private Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint)
    {
        return target.InverseTransformPoint(worldPoint);
    }

    public void Navigate(float x, float y)
    {
        Vector2 newPos = new Vector3(x, y, 0);

        // Pinch zoom is reset to one before moving, whereas NaviToChild keeps the current scale.
        Content.localScale = Vector3.one;


        uTweenPosition.Begin(Content.gameObject, Content.anchoredPosition3D, newPos, smoothTime, 0);
    }
}
