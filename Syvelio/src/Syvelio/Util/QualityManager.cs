/*
 * Lowers the screen resolution according to a saved quality level. InitQuality records the native
 * DPI and resolution, then applies the level stored under FX_QUALITY_LEVEL, or 1 (Middle) if none
 * is stored. Each level maps to a target DPI, capped at the device DPI, and the resolution is
 * scaled by target DPI over device DPI. Listeners such as FxQualityItem are notified through
 * OnQualityLevelChanged after every change of level.
 */
using System;
using UnityEngine;


namespace Syvelio.Util
{
    /// <summary>
    /// 质量管理器，按质量等级调整屏幕分辨率
    /// </summary>
    public class QualityManager : Syvelio.Common.TSingleton<QualityManager>
    {
        public enum Quality
        {
            None = -1,
            High = 0,
            Middle = 1,
            Low = 2,
        }

        private float deviceMaxDPI;

        private float currentDPI;

        private Vector2 originalResolution = Vector2.zero;

        public Quality QualityLevel { get; private set; }

        public event Action OnQualityLevelChanged;


        protected override void OnCreateInstance()
        {
            // Starting at None means the first SetQualityLevel with a real level always applies
            // it.
            QualityLevel = Quality.None;
        }

        public void InitQuality()
        {
            InitResolution();
            int nLevel = PlayerPrefs.GetInt("FX_QUALITY_LEVEL", 1);
            // The stored int is cast unchecked; values outside 0 to 2 fall to 250 DPI in
            // GetDPIByQuality.
            Quality level = (Quality)nLevel;

            SetQualityLevel(level);
        }

        /// <summary>
        /// 设置分辨率质量
        /// </summary>
        public void SetQualityLevel(Quality level)
        {
            if (QualityLevel == level)
                return;

            QualityLevel = level;
            PlayerPrefs.SetInt("FX_QUALITY_LEVEL", (int)level);

            UpdateResolution();

            if (OnQualityLevelChanged != null)
                OnQualityLevelChanged();
        }

        private void InitResolution()
        {
            deviceMaxDPI = Screen.dpi;
            originalResolution = new Vector2(Screen.width, Screen.height);
        }

        private void UpdateResolution()
        {
            // These guards skip resizing until InitResolution has run, or when the device reports
            // a DPI of 0.
            if (deviceMaxDPI == 0)
                return;

            if (originalResolution == Vector2.zero)
                return;

            float targetDPI = GetDPIByQuality(QualityLevel);
            if (targetDPI > deviceMaxDPI)
                targetDPI = deviceMaxDPI;

            if (currentDPI == 0 || currentDPI != targetDPI)
            {
                // Example: a 400 DPI device at 1080x1920 on Middle gets 300 / 400 = 0.75, so
                // 810x1440; on a 280 DPI device High is capped to 280 and the native size is kept.
                Vector2 targetResolution = originalResolution * (targetDPI / deviceMaxDPI);
                Debug.Log("QualityManager.UpdateResolution: targetResolution " + targetResolution);
                Screen.SetResolution((int)targetResolution.x, (int)targetResolution.y, true);
                currentDPI = targetDPI;
            }
        }

        private float GetDPIByQuality(Quality level)
        {
            float targetDPI = 0;

            switch (level)
            {
                case Quality.High:
                    targetDPI = 350;
                    break;
                case Quality.Middle:
                    targetDPI = 300;
                    break;
                case Quality.Low:
                default:
                    targetDPI = 250;
                    break;
            }

            return targetDPI;
        }

    }
}
