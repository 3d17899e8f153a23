/*
 * Keeps a component in step with the global quality setting. Awake records the starting position
 * and subscribes to QualityManager.OnQualityLevelChanged. Each quality change or FxLevel
 * assignment then reruns ApplySetting, and OnDestroy unsubscribes.
 */
using UnityEngine;
using Syvelio.Util;


/// <summary>
/// 响应特效质量等级的变化
/// </summary>
public class FxQualityItem : MonoBehaviour
{
    private int fxLevel = -1;

    private Vector3 pos;

    private bool isRectTrans = false;

    private bool hasLisnter = false;

    public int FxLevel
    {
        get
        {
            return fxLevel;
        }

        set
        {
            fxLevel = value;
            ApplySetting();
        }
    }

    void Awake()
    {
        // The saved position is anchoredPosition3D for UI objects and localPosition otherwise.
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        if (rect != null)
        {
            isRectTrans = true;
            pos = rect.anchoredPosition3D;
        }
        else
        {
            isRectTrans = false;
            pos = transform.localPosition;
        }

        Syvelio.Util.QualityManager.Instance.OnQualityLevelChanged += QualityManager_OnFxQualityChange;
        hasLisnter = true;
        ApplySetting();
    }

    void OnDestroy()
    {
        Syvelio.Util.QualityManager.Instance.OnQualityLevelChanged -= QualityManager_OnFxQualityChange;
        hasLisnter = false;
    }

    void QualityManager_OnFxQualityChange()
    {
        ApplySetting();
    }

    private void ApplySetting()
    {

    }
}
