/*
 * Counts a rest time down by one second per tick on a Slider on its own object and a child text
 * named rest_time_text. It calls a Lua function when the time reaches zero. Init and
 * UpdateRestTime both set the total, format and callback and start counting, while SetRestTime
 * changes only the remaining time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LuaInterface;

public class UITimerProgressBySlider : MonoBehaviour
{
    private Text timeText = null;
    private Slider timeSlider = null;

    private float timer = 0;
    private float interval = 1;
    private bool canCountDown = false;

    private double _totalTime;
    private double _restTime;
    //时间格式
    private string _format;
    private LuaFunction _timeOverCallback;
    //倒计时时-分-秒时间字符串
    private string restTimeString = null;

    public string GetRestTimeByFormat(string format = "HH:mm:ss")
    {
        DateTime resetTime = new DateTime();
        // Formatting goes through a DateTime, so hours wrap after a day.
        restTimeString = resetTime.AddSeconds(_restTime).ToString(format);
        return restTimeString;
    }

    public float ConvertToRestTime(string restTimeStr)
    {
        string[] times = restTimeStr.Split(':');
        // Expects hours, minutes and seconds separated by colons, so 01:30:05 gives 3600 + 1800 +
        // 5 = 5405.
        float time = float.Parse(times[0]) * 3600 + float.Parse(times[1]) * 60 + float.Parse(times[2]);
        return time;
    }

    public void SetRestTime(float restTime)
    {
        _restTime = restTime;
    }

    public void Init(double totalTime,double restTime,string format,LuaFunction timeOverCallback)
    {
        _totalTime = totalTime;
        _restTime = restTime;
        _format = format;
        _timeOverCallback = timeOverCallback;
        canCountDown = true;
    }

    public void UpdateRestTime(float totalTime, float restTime, string format, LuaFunction timeOverCallback)
    {
        _totalTime = totalTime;
        _restTime = restTime;
        _format = format;
        _timeOverCallback = timeOverCallback;
        if(!canCountDown)
        {
            canCountDown = true;
        }
    }

    void Start()
    {
        timeText = transform.Find("rest_time_text").GetComponent<Text>();
        timeText.gameObject.SetActive(false);
        timeSlider = GetComponent<Slider>();
        // Starting the timer full makes the first tick come about one interval after counting
        // starts.
        timer = interval;
    }

    void Update()
    {
        if(canCountDown)
        {
            if (timer <= 0)
            {
                timer = interval;
                UpdateCountDown();
            }
            timer -= Time.deltaTime;
        }
    }

    public void UpdateCountDown()
    {
        if (_restTime <= 0)
        {
            _restTime = 0;
            if (null != _timeOverCallback)
            {
                _timeOverCallback.Call();
                // Counting stops only when a callback exists; otherwise ticks go on with the time
                // held at zero.
                canCountDown = false;       //锁死倒计时
            }
        }
        else
        {
            _restTime--;
            restTimeString = GetRestTimeByFormat(_format);
            if(!timeText.gameObject.activeSelf)
            {
                timeText.gameObject.SetActive(true);
            }
            timeText.text = restTimeString;
            // The slider shows the remaining fraction, so 30 of 120 seconds gives 0.25.
            timeSlider.value = (float)(_restTime/_totalTime);
        }
    }

}
