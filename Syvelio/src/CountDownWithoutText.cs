/*
 * Runs a callback once when a target timestamp is reached, checking at most once per wall-clock
 * second. Time comes from the server clock, or from local time through GameTime.ConvertDateTimeInt
 * when the Action overload asks for it; the Lua overload always uses server time.
 */
using System;
using UnityEngine;

/// <summary>
/// 倒计时触发器
/// </summary>
public class CountDownWithoutText : MonoBehaviour
{
    double _targetTimeStamp = -1;
    DateTime _lastUpdateTime = new DateTime();
    System.Action _action;
    bool _useLocalTime = false;

    public void init(double targetTimeStamp, LuaInterface.LuaFunction action)
    {
        _targetTimeStamp = targetTimeStamp;
        _action = delegate ()
        {
            action.Call();
        };
        _useLocalTime = false;
        updateCountDown();
    }

    public void init(double targetTimeStamp, System.Action action, bool pUseLocalTime)
    {
        _targetTimeStamp = targetTimeStamp;
        _action = action;
        _useLocalTime = pUseLocalTime;
        updateCountDown();
    }

    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A target of zero or less means idle; it is set to -1 right after the callback fires.
        if (_targetTimeStamp > 0)
        {
            // _lastUpdateTime starts at the default DateTime, so the first check is never delayed;
            // it is refreshed only while time remains.
            int deltaSeconds = (int)(DateTime.Now - this._lastUpdateTime).TotalSeconds;
            if (deltaSeconds < 1)
            {
                return;
            }
            updateCountDown();
        }
    }

    double getNowTime()
    {
        if (_useLocalTime)
        {
            return GameTime.ConvertDateTimeInt(DateTime.Now);
        }
        else
        {
            return GameTime.Instance.GetServerTime();
        }
    }

    void updateCountDown()
    {
        double needSeconds = _targetTimeStamp - getNowTime();
        if (needSeconds < 0.1)
        {
            _targetTimeStamp = -1;
            if (_action != null)
            {
                _action();
            }
        }
        else
        {
            this._lastUpdateTime = DateTime.Now;
        }
    }

}
