/*
 * Drives a loading screen whose bar eases toward the latest reported progress. It shows either a
 * caller's title or random tips from Lua. SetProgress below 1 shows the root and records a new
 * target, while a value of 1 or more schedules HideLoadingUI after hideDelayTime; a later call
 * below 1 cancels that pending hide. HideLoadingUI clears all progress state and calls the Lua
 * function set by AddLoadFinishEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingManager : MonoBehaviour
{
    public Slider loadingSlider;
    public GameObject root;
    public Text loadingText;
    public Text versionText;
    public float hideDelayTime = 1f;
    public float animationSpeed = 50f;

    public RectTransform fx;

    private bool isOn;
    private float percentage;
    private float previousPercentage;

    private bool enableRandomTips = false;
    private float randomInterval = 5f;
    private float tipElapsed = 5.1f; //第一次是回调 所以就设置的5.1

    public LuaInterface.LuaFunction luaFunc = null;

    public static UILoadingManager instance = null;

    public void AddLoadFinishEvent(LuaInterface.LuaFunction fuc)
    {
        luaFunc = fuc;
    }

    public static UILoadingManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        root.SetActive(false);
    }

    void FixedUpdate()
    {
        if (isOn)
        {
            // 显示版本
            if (versionText != null && Syvelio.Common.TSingleton<VersionManager>.Instance != null)
            {
                versionText.text = Syvelio.Common.TSingleton<VersionManager>.Instance.CurrentVersionString;
            }

            // A new random tip is shown every randomInterval seconds while the screen is on and tips are enabled.
            if (enableRandomTips && tipElapsed > randomInterval)
            {
                tipElapsed = 0;
                RandomTips();
            }
            else
            {
                tipElapsed += Time.deltaTime;
            }

            if (loadingSlider.value < percentage)
            {
                // Each step moves up by animationSpeed × deltaTime × the size of the last jump,
                // capped at the target. From 0.2 to 0.4 with speed 50 and a 0.02 s step the
                // increment is 0.2, so the bar arrives in one step; it only moves down through
                // Reset.
                loadingSlider.value = Mathf.Min(percentage, loadingSlider.value + animationSpeed * Time.deltaTime * (percentage - previousPercentage));
            }
        }
    }

    public void SetProgress(string title, float percentage)
    {
        if (percentage < 1)
        { 
            CancelInvoke();
            if (!root.activeInHierarchy)
            {
                root.SetActive(true);
            }

            isOn = true;
            previousPercentage = this.percentage;
            this.percentage = percentage;
            // A caller's title replaces random tips until SetProgress without a title is called.
            enableRandomTips = false;
            loadingText.text = title;
        }
        else
        {
            Invoke("HideLoadingUI", hideDelayTime);
        }
    }

    public void SetProgress(float percentage)
    {
        if (percentage < 1)
        {
            CancelInvoke();
            if (!root.activeInHierarchy)
            {
                root.SetActive(true);
            }

            isOn = true;
            previousPercentage = this.percentage;
            this.percentage = percentage;
            // Only the first call without a title shows a tip at once and restarts the tip timer;
            // later calls leave the rotation alone.
            if (!enableRandomTips)
            {
                enableRandomTips = true;
                tipElapsed = 0;
                RandomTips();
            }
        }
        else
        {
            Invoke("HideLoadingUI", hideDelayTime);
        }
    }

    // 移动滑块 Update() 取消
    public void Reset()
    {
        isOn = false;
        previousPercentage = 0f;
        percentage = 0f;
        loadingSlider.value = 0f;
        // Besides the progress values, the effect is moved back to x = 0 with its y and z kept.
        // Unity also calls a method named Reset in the editor when the component is added or
        // reset.
        fx.anchoredPosition3D = new Vector3(0f, fx.anchoredPosition3D.y, fx.anchoredPosition3D.z);
}

    private void HideLoadingUI()
    {
        CancelInvoke();
        root.SetActive(false);
        Reset();
        if ( luaFunc != null )
        {
            luaFunc.Call();
        }
    }

    // 随机显示Tips
    private void RandomTips()
    {
        // Random.Range with int bounds excludes the upper bound, so keys run from loadingtips1 to
        // loadingtips10. Without a LuaManager the text is cleared.
        string textKey = "loadingtips" + Random.Range(1, 11);
        string content = string.Empty;
        if (LuaManager.getInstance() != null)
        {
            content = LuaManager.getInstance().CallFunction("TextUtil.getText", textKey)[0].ToString();
        }
        loadingText.text = content;
    }
}
