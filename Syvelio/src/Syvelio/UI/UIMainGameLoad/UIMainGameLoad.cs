/*
 * Drives the loading screen shown while the framework checks for updates. It reflects events from
 * ResourceManager and VersionManager on a progress bar, a status text, a version label and a link
 * button. Awake publishes the instance and subscribes three handlers, and OnDestroy removes the
 * same three. Progress events set the text and the bar, status events switch which widgets are
 * visible, and LeaveGameLoad turns off the loading effect.
 */
using UnityEngine;
using Syvelio.Common;
using UnityEngine.UI;
using Syvelio.Util;

namespace Syvelio.UI.UIMainGameLoad
{
    // 加载框架时的 UI 显示
    class UIMainGameLoad : CachedMono
    {

        public Text descriptionText;
        public Text versionText;
        public Slider progressSlider;
        public Button urlBtn;
        public GameObject loadingFx;

        /// <summary>
        /// Set in Awake, so Instance is null until a screen wakes and afterwards refers to the most
        /// recently awakened one.
        /// </summary>
        private static UIMainGameLoad instance = null;

        public static UIMainGameLoad Instance
        {
            get
            {
                return instance;
            }
        }

        void Awake()
        {
            instance = this;
            urlBtn.gameObject.SetActive(false);
            urlBtn.onClick.AddListener(OnUrlBtnClick);
            // The bar spans 0..1 to match the clamped progress written in
            // OnCheckUpdateProgressChanged.
            progressSlider.minValue = 0;
            progressSlider.maxValue = 1;
            versionText.text = VersionManager.Instance.CurrentVersionString;

            ResourceManager.Instance.OnCheckUpdateProgressChanged += OnCheckUpdateProgressChanged;
            ResourceManager.Instance.OnCheckUpdateStatusChanged += OnCheckUpdateStatusChanged;
            VersionManager.Instance.OnVersionChanged += OnVersionChanged;
        }

        void OnVersionChanged(string newVersion)
        {
            versionText.text = newVersion;
        }

        void OnCheckUpdateStatusChanged(ResourceManager.CheckServerVersionStatus status)
        {
            switch (status)
            {
                // On an error the progress widgets stay visible and the version label is left as
                // it was.
                case ResourceManager.CheckServerVersionStatus.Error:
                    urlBtn.gameObject.SetActive(false);
                    progressSlider.gameObject.SetActive(true);
                    descriptionText.gameObject.SetActive(true);
                    break;
                case ResourceManager.CheckServerVersionStatus.Latest:
                // Both outcomes keep loading on this screen, so the label is refreshed from the
                // current version.
                case ResourceManager.CheckServerVersionStatus.Update_Hotpatch:
                    urlBtn.gameObject.SetActive(false);
                    progressSlider.gameObject.SetActive(true);
                    descriptionText.gameObject.SetActive(true);
                    versionText.text = VersionManager.Instance.CurrentVersionString;
                    break;
                // A reinstall hides progress and shows only the button that opens the URL from
                // Globals.AppDownloadUrl.
                case ResourceManager.CheckServerVersionStatus.Update_ReInstall:
                    urlBtn.gameObject.SetActive(true);
                    progressSlider.gameObject.SetActive(false);
                    descriptionText.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        void OnCheckUpdateProgressChanged(string title, float progress)
        {
            descriptionText.text = title;
            // Values outside 0..1 are clamped, so 1.2 shows a full bar and -0.3 an empty one.
            progressSlider.value = Mathf.Clamp01(progress);
        }

        void OnUrlBtnClick()
        {
            Application.OpenURL(Globals.AppDownloadUrl);
        }

        void OnDestroy()
        {
            ResourceManager.Instance.OnCheckUpdateProgressChanged -= OnCheckUpdateProgressChanged;
            ResourceManager.Instance.OnCheckUpdateStatusChanged -= OnCheckUpdateStatusChanged;
            VersionManager.Instance.OnVersionChanged -= OnVersionChanged;
        }

        // 关闭特效
        public void LeaveGameLoad()
        {
            if (loadingFx != null)
            {
                loadingFx.SetActive(false);
            }
        }
    }
}
