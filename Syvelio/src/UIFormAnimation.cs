/*
 * Plays pop-in and pop-back animations on a form by splitting its direct children into one mask
 * child (named mask or Mask, with an Image) and the rest. Pop-in activates the form, fades the
 * mask's CanvasGroup up to PopAlphaBgTo, and scales every other child from PopScaleInVec to full
 * size while fading it in. Pop-back runs the same tweens in reverse and deactivates the form when
 * the mask fade finishes. Both methods first call ClearUIMaskMat, which finds the mask and resets
 * its material, then GetObjListExMask for the remaining children.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class UIFormAnimation : MonoBehaviour
{
    public EaseType BlurType = EaseType.linear;

    public float BlurSpeed = 0.5f;

    public float BlurDelay;

    /// <summary>
    /// Default curve is a straight line from 0 to 1.
    /// </summary>
    public AnimationCurve BlurCurve = new AnimationCurve(new Keyframe[2]{ new Keyframe(0, 0, 0, 1),new Keyframe(1,1,1, 0)});

    public EaseType BlurBackType = EaseType.linear;
    
    public float BlurBackSpeed = 0.5f;

    public float BlurBackDelay = 0.1f;

    public AnimationCurve BlurBackCurve = new AnimationCurve(new Keyframe[2]{ new Keyframe(0, 0, 0, 1),new Keyframe(1,1,1, 0)});

    public EaseType PostionSlideInType =  EaseType.easeOutQuart;

    public float PostionSlideInSpeed = 0.5f;

    public float PostionSlideInDelay = 0.3f;

    public AnimationCurve PostionSlideInCurve = new AnimationCurve(new Keyframe[2]{ new Keyframe(0, 0, 0, 1),new Keyframe(1,1,1, 0) });

    public EaseType PostionSlideOutType = EaseType.easeOutQuart;
    
    public float PostionSlideOutSpeed = 0.5f;

    public float PostionSlideOutDelay = 0.2f;
    
    public AnimationCurve PostionSlideOutCurve = new AnimationCurve(new Keyframe[2]{ new Keyframe(0, 0, 0, 1),new Keyframe(1,1,1, 0) });

    public EaseType PostionSlideInBackType = EaseType.easeInSine;

    public float PostionSlideInBackSpeed = 0.4f;

    public float PostionSlideInBackDelay = 0f;

    public AnimationCurve PostionSlideInBackCurve = new AnimationCurve(new Keyframe[2]{ new Keyframe(0, 0, 0, 1),new Keyframe(1,1,1, 0) });

    public EaseType PostionSlideOutBackType = EaseType.easeInSine;

    /// <summary>
    /// Off-screen offset for slide-out.
    /// </summary>
    public Vector3 vecOut = new Vector3(1000,0,0);

    public float PostionSlideOutBackSpeed = 0.5f;
    
    public float PostionSlideOutBackDelay = 0.1f;
    
    public AnimationCurve PostionSlideOutBackCurve = new AnimationCurve(new Keyframe[2]{ new Keyframe(0, 0, 0, 1),new Keyframe(1,1,1, 0) });

    public EaseType PopAlphaBgIn = EaseType.easeInSine;

    /// <summary>
    /// The mask's final alpha on pop-in and its starting alpha on pop-back, so with the default the
    /// background peaks at half opacity.
    /// </summary>
    public float PopAlphaBgTo = 0.5f;

    public float PopAlphaBgSpeed = 0.8f;

    public AnimationCurve PopAlphaBgCurve = new AnimationCurve(new Keyframe[2]{ new Keyframe(0, 0, 0, 1),new Keyframe(1, 1, 1, 0)});
    
    public EaseType PopScaleIn = EaseType.easeInBounce;

    /// <summary>
    /// Start scale for pop-in and end scale for pop-back; with 0.7 the children grow from 70% to
    /// full size and shrink back to 70%.
    /// </summary>
    public Vector3 PopScaleInVec = new Vector3(0.7f, 0.7f, 0.7f);

    public float PopScaleInSpeed = 0.8f;

    public float PopScaleInDelay = 0.4f;

    public AnimationCurve PopScaleCurve = new AnimationCurve(new Keyframe[2]{ new Keyframe(0, 0, 0, 1),new Keyframe(1, 1, 1, 0)});
    
    public EaseType PopAlphaFormIn = EaseType.easeInSine;

    public float PopAlphaFormSpeed = 0.4f;

    public float PopAlphaFormDelay = 0.4f;

    public AnimationCurve PopAlphaFormCurve = new AnimationCurve(new Keyframe[2]{ new Keyframe(0, 0, 0, 1),new Keyframe(1, 1, 1, 0)});

    public float PopAlphaBgBackDelay = 0.8f;

    public float PopAlphaBgBackSpeed = 0.8f;

    public float PopScaleInBackDelay = 0.4f;

    public float PopScaleInBackSpeed = 0.4f;

    public float PopAlphaFormBackDelay = 0.4f;

    public float PopAlphaFormBackSpeed = 0.4f;

    
    /// <summary>
    /// Pop-in: the child named mask or Mask fades to PopAlphaBgTo while every other direct child
    /// scales up from PopScaleInVec and fades in. Needs a mask with an Image and at least one other
    /// child; otherwise nothing animates but the form stays active.
    /// </summary>
    public void PlayUIPopIn(GameObject pForm)
    {
        pForm.SetActive(true);
        // The form is activated before this check, so a form without a usable mask or other
        // children becomes visible without animating. The mask's material is cleared even when the
        // early return follows.
        GameObject pHui = ClearUIMaskMat(pForm);
        List<GameObject> LstFormExHui = GetObjListExMask(pForm);
        
        if(pHui == null || LstFormExHui.Count == 0)
        {
            return;
        }
        
        CanvasGroup comHui = GetOrCreateCompoment<CanvasGroup>(pHui);
        // Alpha set to 0 before the tween so the first frame does not flash at full opacity.
        comHui.alpha = 0;
        // The mask fade has no delay, so it starts before the children, whose scale and fade wait
        // PopScaleInDelay and PopAlphaFormDelay (0.4 s each by default).
        uTweenCanvasAlpha ccUIAlphaHui = uTweenCanvasAlpha.Begin(pHui, 0, PopAlphaBgTo, PopAlphaBgSpeed, 0);
        ccUIAlphaHui.method = PopAlphaBgIn;
        ccUIAlphaHui.animationCurve = PopAlphaBgCurve;

        // Assigning a new event drops any listener left from an earlier pop-back on this mask,
        // which would otherwise deactivate the form when this fade ends.
        ccUIAlphaHui.onFinished = new UnityEvent();
        ccUIAlphaHui.onFinished.AddListener(() => { });
        LstFormExHui.ForEach(item =>
        {
            CanvasGroup comItem = GetOrCreateCompoment<CanvasGroup>(item);
            // Each child is hidden during its delay, matching the fade's start value of 0.
            comItem.alpha = 0;

            uTweenScale ccScaleItem = uTweenScale.Begin(item, PopScaleInVec, Vector3.one, PopScaleInSpeed, PopScaleInDelay);
            ccScaleItem.method = PopScaleIn;
            ccScaleItem.animationCurve = PopScaleCurve;
            // A fresh event also discards listeners attached to this child's scale tween by an
            // earlier pop-back.
            ccScaleItem.onFinished = new UnityEvent();

            uTweenCanvasAlpha ccUIAlphaItem = uTweenCanvasAlpha.Begin(item, 0, 1, PopAlphaFormSpeed, PopAlphaFormDelay);
            ccUIAlphaItem.method = PopAlphaFormIn;
            ccUIAlphaItem.animationCurve = PopAlphaFormCurve;
        });
        return;
    }

    public void PlayUIPopBack(GameObject pFormObj)
    {
        // Unlike pop-in, the checks run before activation, so a form without a mask or other
        // children keeps its current active state.
        GameObject pMask = ClearUIMaskMat(pFormObj);
        List<GameObject> LstFormExHui = GetObjListExMask(pFormObj);
        if (pMask == null || LstFormExHui.Count == 0)
        {
            return;
        }
        // The form must be active for tweens to run; it is deactivated when the mask fade
        // finishes.
        pFormObj.SetActive(true);

        LstFormExHui.ForEach(item =>
        {

            uTweenScale ccScaleItem = uTweenScale.Begin(item, Vector3.one, PopScaleInVec, PopScaleInBackSpeed, PopScaleInBackDelay);
            // The shrink always uses easeInBack and sets no curve, so PopScaleIn and PopScaleCurve
            // do not affect pop-back.
            ccScaleItem.method = EaseType.easeInBack;
            ccScaleItem.onFinished = new UnityEvent();
            ccScaleItem.onFinished.AddListener(() => { });

            uTweenCanvasAlpha ccUIAlphaItem = uTweenCanvasAlpha.Begin(item, 1, 0, PopAlphaFormBackSpeed, PopAlphaFormBackDelay);
            // The fade-out reuses the pop-in ease and curve, with values running from 1 to 0.
            ccUIAlphaItem.method = PopAlphaFormIn;
            ccUIAlphaItem.animationCurve = PopAlphaFormCurve;
        });

        // With defaults the mask fade is delayed 0.8 s, the sum of the children's 0.4 s delay and
        // 0.4 s speed values, so the background fades after the children.
        uTweenCanvasAlpha ccUIAlphaHui = uTweenCanvasAlpha.Begin(pMask, PopAlphaBgTo, 0, PopAlphaBgBackSpeed, PopAlphaBgBackDelay);
        ccUIAlphaHui.method = PopAlphaBgIn;
        ccUIAlphaHui.animationCurve = PopAlphaBgCurve;
        // The form is hidden only when the background fade completes.
        ccUIAlphaHui.onFinished = new UnityEvent();
        ccUIAlphaHui.onFinished.AddListener(() => {
            pFormObj.SetActive(false);
        });
    }


    GameObject ClearUIMaskMat(GameObject pFormObj)
    {
        // Looks for a lower-case name first, then a capitalised one.
        Transform pChild = pFormObj.transform.FindChild("mask");
        if (pChild == null)
        {
            pChild = pFormObj.transform.FindChild("Mask");
        }
        if (pChild == null)
        {
            return null;
        }
        UnityEngine.UI.Image img = pChild.GetComponent<UnityEngine.UI.Image>();
        // A mask child without an Image counts as no mask, so both animations return early.
        if (img == null)
        {
            return null;
        }
        // Clearing the material makes the mask image use the default UI material.
        img.material = null;
        return pChild.gameObject;
    }

    /// <summary>
    /// Only direct children are collected, in hierarchy order and including inactive ones. If
    /// children named both mask and Mask exist, both are skipped but only the first found by
    /// ClearUIMaskMat is animated.
    /// </summary>
    List<GameObject> GetObjListExMask(GameObject pFormObj)
    {
        List<GameObject> LstFormExHui = new List<GameObject>();
        int count = pFormObj.transform.childCount;
        for (int n = 0; n < count; n++)
        {
            Transform pChild = pFormObj.transform.GetChild(n);
            // The mask is skipped by name, matching ClearUIMaskMat's lookup.
            if (pChild.name == "Mask" || pChild.name == "mask")
            {
                continue;
            }

            LstFormExHui.Add(pChild.gameObject);
        }
        return LstFormExHui;
    }

    /// <summary>
    /// Returns the existing component when present; otherwise adds one, which stays on the object
    /// after the animation ends.
    /// </summary>
    T GetOrCreateCompoment<T>(GameObject pObj) where T : Component
    {
        T pComponent = pObj.GetComponent<T>();
        if (pComponent == null)
        {
            return pObj.AddComponent<T>();
        }
        return pComponent;
    }
}
