/*
 * Counts down remaining seconds on its own object's Text. When given an image, it sizes that
 * image's width as a progress bar of at most 275 units. init arms the timer and draws at once, and
 * Update subtracts elapsed time about once per second. At zero the Lua function is called once and
 * the timer stops.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UITimerProgress : MonoBehaviour
{
    private const int MAX_WIDTH = 275;

    private Text _textUI;
    private string _format;
    private LuaInterface.LuaFunction _action;
    private RectTransform _imgRect;

    private double _totalSeconds;
    private double _remainSeconds;

    private double _deltaTime;

    private bool isInit;

    private bool _increase = true;
    

    /// <summary>
    /// 获取剩余秒数
    /// </summary>
    /// <returns></returns>
    public double RestTime()
    {
        return _remainSeconds;
    }

    public void init(double totalTime, double remainTime, string format, GameObject fillAmountImg, LuaInterface.LuaFunction action)
    {
        _totalSeconds = totalTime;
        // One second is added and capped at the total, so 10 of 30 becomes 11 and 29.5 of 30
        // becomes 30.
        _remainSeconds = remainTime + 1;

        if (_remainSeconds > _totalSeconds) 
        {
            _remainSeconds = _totalSeconds;
        }
        
        _format = format;
        _action = action;
        if (null != fillAmountImg)
        {
            _imgRect = fillAmountImg.GetComponent<RectTransform>();
        }
        
        _deltaTime = 0;

        isInit = true;

        updateCountDown();
    }

    public void SetDirection(bool increase)
    {
        _increase = increase;
    }

    void Awake()
    {
        _textUI = gameObject.GetComponent<Text>();
    }

    void Update()
    {
        if (null == _textUI)
        {
            return;
        }

        if (!isInit)
        {
            return;
        }

        _deltaTime += Time.deltaTime;

        // Elapsed time is subtracted in chunks of just over a second, so the text changes about
        // once per second.
        if (_deltaTime > 1)
        {
            _remainSeconds -= _deltaTime;
            _deltaTime = 0;
            updateCountDown();
        }
    }

    public double getRemainTime()
    {
        return _remainSeconds;
    }

    public double getTotalTime()
    {
        return _totalSeconds;
    }

    private void updateCountDown()
    {
        if (null == _textUI)
        {
            return;
        }

        if (_remainSeconds <= 0)
        {
            if (null != _action)
            {
                _action.Call();
                _action = null;
            }
            isInit = false;
        }
        else
        {
            double percent = _remainSeconds / _totalSeconds;
            // By default the bar grows as time passes: 25 of 100 s left gives a percent of 0.75
            // and a width of 206.25. SetDirection(false) makes it shrink instead.
            if (_increase) percent = 1 - percent;
            if (null != _imgRect)
            {
                _imgRect.sizeDelta = new Vector2(MAX_WIDTH * (float)percent, _imgRect.sizeDelta.y);
            }

            _textUI.text = GetTimeText(_remainSeconds);
        }
    }
    string GetTimeText(double needSeconds)
    {
        DateTime resetTime = new DateTime();
        int dayPos = _format.IndexOf('d');
        if (dayPos >= 0)
        {
            string dayStr = string.Empty;
            // The day count replaces each 'd' in the format, with "0" under a day. The DateTime
            // hours keep only what is beyond full days, so 90000 s gives 1 and 01 hours.
            if (needSeconds > 24 * 3600)
            {
                dayStr = Mathf.Floor((float)needSeconds / (3600 * 24)) + "";
            }
            else
            {
                dayStr = "0";
            }
            string dataFormat = _format.Replace("d", dayStr);
            return resetTime.AddSeconds(needSeconds).ToString(dataFormat);
        }
        else
        {
            return resetTime.AddSeconds(needSeconds).ToString(_format);
        }
    }
}
