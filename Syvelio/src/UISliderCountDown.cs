/*
 * Counts down to an end timestamp on the server clock, shows the remaining time as text and on a
 * slider, and calls a Lua function once the end is reached. Init stores the callback and the
 * slider direction and stops any count. SetTime starts the count and draws it at once, and
 * FixedUpdate redraws at most once per real-time second.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UISliderCountDown : MonoBehaviour
{
    public Slider sliderComp;
    public Text textComp;

    private bool counting = false;
    private bool sliderIncrease = false;
    private int endTime = 0;
    private int totalTime = 0;
    private Action action = null;
    private double lastUpdateUITimeStamp = 0;

    private string timeFormat = "HH:mm:ss";


    public void Init(LuaInterface.LuaFunction func)
    {
        Init(func, false);
    }

    public void Init(LuaInterface.LuaFunction func, bool sliderIncrease)
    {

        action = () =>
        {
            func.Call();
        };
        this.sliderIncrease = sliderIncrease;
        endTime = 0;
        totalTime = 0;
        counting = false;
    }

    public void SetTime(int totalTime, int endTimeStamp, string timeFormat)
    {
        this.totalTime = totalTime;
        endTime = endTimeStamp;
        this.timeFormat = timeFormat;
        lastUpdateUITimeStamp = 0;

        uint serverTime = GameTime.Instance.GetServerTime();
        //异常检查
        if (totalTime < 0 || endTime < serverTime)
        {
            this.totalTime = 1;
            endTime = (int)serverTime + 1;
        }
        counting = true;
        if (sliderComp != null)
        {
            sliderComp.minValue = 0;
            sliderComp.maxValue = totalTime;
        }
        UpdateUI();
    }

    void FixedUpdate()
    {
        if (!counting)
        {
            return;
        }

        double timeStamp = Time.realtimeSinceStartup;
        if (timeStamp - lastUpdateUITimeStamp < 1)
        {
            return;
        }

        UpdateUI();
    }

    void UpdateUI()
    {
        if (!counting)
        {
            return;
        }

        uint serverTime = GameTime.Instance.GetServerTime();
        double needSeconds = endTime - serverTime;
        // With less than 0.1 s left, counting stops and the callback runs, so it runs once per
        // SetTime.
        if (needSeconds < 0.1f)
        {
            counting = false;
            if (action != null)
            {
                action();
            }
            return;
        }
        else
        {
            if (textComp != null)
            {
                textComp.text = GetTimeText(needSeconds);
            }
            if (sliderComp != null)
            {
                // With sliderIncrease the bar shows elapsed seconds instead of remaining ones, so
                // 30 of 100 left gives 70.
                sliderComp.value = (float)(sliderIncrease ? (totalTime - needSeconds) : needSeconds);
            }
        }

        lastUpdateUITimeStamp = Time.realtimeSinceStartup;
    }

    string GetTimeText(double needSeconds)
    {
        DateTime resetTime = new DateTime();
        int dayPos = timeFormat.IndexOf('d');
        if (dayPos >= 0)
        {
            string dayStr = string.Empty;
            // The day count replaces each 'd' in the format and is followed by an escaped d that
            // prints literally, while HH keeps only the hours beyond full days: 90000 s gives 1
            // day and 01 hours. Under a day the 'd' is removed, and exactly one day returns a
            // fixed 24:00:00 text.
            if (needSeconds > 24 * 3600)
            {
                dayStr = Mathf.Floor((float)needSeconds / (3600 * 24)) + @"\d";
            }
            else if (needSeconds == 24 * 3600)
            {
                return " 24:00:00";
            }
            string dataFormat = timeFormat.Replace("d", dayStr);
            return resetTime.AddSeconds(needSeconds).ToString(dataFormat);
        }
        else
        {
            return resetTime.AddSeconds(needSeconds).ToString(timeFormat);
        }
    }

}
