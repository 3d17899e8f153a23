/*
 * Drives one pop-up message object through tweens. PlayPop raises it one perHeight step per call.
 * PlayAutoHide fades it in and then chains PlayHide, which fades it out and invokes hideFinish
 * when done; PlayRemove destroys the object.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

public class UISystemMsgItem 
{
    public GameObject objItem;
    private float perHeight;
    private float popTime;

    private float hideDelay;
    public float alphaShowTime=0.5f;
    private float hideTime;

    private int curHeight=0;

    public Action hideFinish;

    public UISystemMsgItem(GameObject objItem, float perHeight, float popTime, float hideDelay, float hideTime, Action hideFinish)
    {
        this.objItem = objItem;
        this.hideDelay = hideDelay;
        this.hideTime = hideTime;
        this.perHeight = perHeight;
        this.popTime = popTime;
        this.hideFinish = hideFinish;
    }

    public void PlayPop()
    {
        curHeight++;
        Vector3 pos = objItem.transform.GetComponent<RectTransform>().anchoredPosition;
        // Height grows with each call; e.g. a perHeight of 40 places the third pop at y 120.
        Vector3 tarPos = new Vector3(0, curHeight*perHeight, 0);
        uTweenPosition.Begin(objItem, pos, tarPos, popTime,0);
    }

    public void PlayRemove()
    {
        UnityEngine.Object.Destroy(objItem);
    }

    public void PlayAutoHide()
    {
        uTweenAlpha ta = uTweenAlpha.Begin(objItem, 0, 1, alphaShowTime, 0);
        // A fresh UnityEvent drops any listener left from an earlier tween before this one is
        // added.
        ta.onFinished=new UnityEvent();
        ta.onFinished.AddListener(PlayHide);
    }

    public void PlayHide()
    {
        // The last argument is hideDelay minus alphaShowTime, e.g. 2 - 0.5 = 1.5.
        uTweenAlpha ta = uTweenAlpha.Begin(objItem, 1, 0, hideTime,hideDelay- alphaShowTime);
        ta.onFinished=new UnityEvent();
        ta.onFinished.AddListener(hideFinish.Invoke);
    }
}
