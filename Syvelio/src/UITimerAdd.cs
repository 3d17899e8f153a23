/*
 * Shows a number on its own object's Text that moves toward a limit at a set speed per second,
 * refreshed every 0.2 s. It calls a Lua function once the limit is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITimerAdd : MonoBehaviour
{
    private Text _textUI;
    private LuaInterface.LuaFunction _action;

    private double _total;
    private double _rest;
    private double _speed;

    private bool isAdd = false;

    private string format = "{0}";
    private float interval = 0.2f;

    private float dt;

    //total：总秒数，rest：剩余秒数
    public void init(double total, double rest, double speed, bool add, LuaInterface.LuaFunction action)
    {
        _total = total;
        _speed = speed;
        _action = action;

        dt = 0;

        isAdd = add;
        // Counting up starts at rest and ends at total. Counting down starts at total minus rest
        // and ends at 0, so total 60 and rest 20 shows 40 falling.
        if (isAdd)
        {
            _rest = rest;
        }
        else
        {
            _rest = _total - rest;
        }
    }

    public void setFormat(string format)
    {
        this.format = format;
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

        dt += Time.deltaTime;

        // The whole accumulated time is passed on, so longer frames still advance the value by
        // speed × elapsed seconds.
        if (dt >= interval)
        {
            updateCountDown(dt);
            dt = 0;
        }
    }

    private void updateCountDown(float dt)
    {
        if (null == _textUI)
        {
            return;
        }

        double delta = _speed * dt;

        if (isAdd)
        {
            _rest = _rest + delta;
            if (_rest >= _total)
            {
                _rest = _total;
                if (null != _action)
                {
                    _action.Call();
                    // Clearing the action makes it fire only once, while later updates keep the
                    // value clamped at the limit.
                    _action = null;
                }
            }
        }
        else
        {
            _rest = _rest - _speed * dt;
            if (_rest <= 0)
            {
                _rest = 0;
                if (null != _action)
                {
                    _action.Call();
                    _action = null;
                }
            }
        }

        _textUI.text = string.Format(format, System.Math.Floor(_rest));
    }
}
