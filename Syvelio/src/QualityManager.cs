/*
 * Holds a global effects quality level and raises a change event after each set, even when the
 * level is unchanged.
 */
using UnityEngine;

public static class QualityManager
{
    /// <summary>
    /// 质量等级改变
    /// </summary>
    public static event System.Action OnFxQualityChange;


    public static int FxQualityLevel
    {
        get;
        private set;
    }

    public static void SetFxQuality(int level)
    {
        FxQualityLevel = level;
        if (OnFxQualityChange != null)
        {
            OnFxQualityChange.Invoke();
        }
    }
}
