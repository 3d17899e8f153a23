/*
 * Shows the time left until a server-time target on a UI Text or, when ISMesh is set, a TextMesh
 * on the same object, redrawing at most once per real-time second. init or SetCountDown must run
 * first to pick the component, target and format. Once fewer than 0.1 seconds remain, ticking
 * stops and the Lua callback runs once; initAddition also sets a prefix used by the hour and plain
 * formats.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

/// <summary>
/// 倒计时
/// </summary>
public class CountDown : MonoBehaviour
{
    Text _textUI;
    TextMesh textMesh;
    public bool ISMesh = false;

    double endTime = -1;
    string timeFormat;
    System.Action action;
    float lastUpdateTimeStamp = 0;
    bool tick = false;
    string additionStr = string.Empty;

    public void init(double targetTimeStamp, string format, LuaFunction func)
    {
        tick = true;
        if (ISMesh)
        {
            textMesh = gameObject.GetComponent<TextMesh>();
        }
        else
            _textUI = gameObject.GetComponent<Text>();
        endTime = targetTimeStamp;
        timeFormat = format;
        action = delegate () {
            func.Call();
        };

        UpdateCountDownText();
    }
    public void initAddition(double targetTimeStamp, string format, string addition, LuaFunction func)
    {
        init(targetTimeStamp, format, func);
        this.additionStr = addition;
    }

    public void SetCountDown(bool tick, double endTime, string format, LuaFunction func)
    {
        this.tick = tick;
        // Passing false only stops ticking; the previous target, format and callback are kept.
        if (!this.tick)
            return;
        if (ISMesh)
        {
            textMesh = gameObject.GetComponent<TextMesh>();
        }
        else
            _textUI = gameObject.GetComponent<Text>();
        this.endTime = endTime;
        timeFormat = format;
        action = delegate () {
            func.Call();
        };
        UpdateCountDownText();
    }


    void Update()
    {
        if (!tick)
            return;
        float diff = Time.realtimeSinceStartup - lastUpdateTimeStamp;
        if (diff < 1.0f)
            return;

        UpdateCountDownText();
    }

    void UpdateCountDownText()
    {
        // A missing component returns before lastUpdateTimeStamp is set, so Update retries every
        // frame while tick is on.
        if ((!ISMesh && null == _textUI) || (null ==textMesh && ISMesh ))
        {
            return;
        }
        lastUpdateTimeStamp = Time.realtimeSinceStartup;
        uint timeNow = GameTime.Instance.GetServerTime();
        double needSeconds = endTime - (double)timeNow;
        // Below 0.1 seconds counts as done, and tick is cleared before the callback so Update
        // cannot fire it again.
        if (needSeconds < 0.1)
        {
            tick = false;
            if (action != null)
                action();
            return;
        }
        if (ISMesh)
        {
            textMesh.text = GetTimeText(needSeconds);
        }
        else
            _textUI.text = GetTimeText(needSeconds);

    }

    string GetTimeText(double needSeconds)
    {
        DateTime cal = new DateTime();
        // 是否需要显示d的天数
        int dayIndex = timeFormat.IndexOf('d');
        int hourIndex = timeFormat.IndexOf('h');
        if (dayIndex >= 0)
        {
            string dayFormat = string.Empty;
            if (needSeconds > 86400)
            {
                // For 90000 seconds this gives "1\d"; the backslash makes the format print a
                // literal d, so "d hh:mm" becomes "1d 01:00". At a day or less, every 'd' is
                // simply removed.
                dayFormat = Mathf.Floor((float)needSeconds / 86400f) + "\\d";
            }
            string newTimeFormat = timeFormat.Replace("d", dayFormat);
            return cal.AddSeconds(needSeconds).ToString(newTimeFormat);
        }
        else if (hourIndex >= 0)
        {
            // Rounds up to whole hours, e.g. 5400 seconds gives "2".
            var resultTime = Math.Ceiling(needSeconds / 3600).ToString();
            return additionStr + resultTime;
        }
        else
        {
            // Adding the seconds to the zero DateTime lets a standard format render them, e.g.
            // 3725 seconds with "HH:mm:ss" gives "01:02:05".
            string resultTime = cal.AddSeconds(needSeconds).ToString(timeFormat);
            return additionStr + resultTime;
        }
    }
}
