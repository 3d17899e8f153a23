/*
 * Detects a phone shake from the accelerometer and forwards it to a Lua callback. Init stores the
 * callback in one of two slots chosen by the sender name, and Update filters acceleration each
 * frame. A strong enough jolt plays the sound if enabled, vibrates the device and runs the
 * callback for the current sender. A 0.5 second cooldown blocks repeat triggers.
 */
using System;
using System.Collections;
using UnityEngine;
using LuaInterface;

/// <summary>
/// 摇一摇的组件
/// </summary>
public class ShakeHandle : MonoBehaviour
{
    #region properties

    public bool NeedPlaySound;

    public bool ShakeEnable;

    private Action ShakeEventForMonster;

    private Action ShakeEventForMain;

    #endregion

    void Awake()
    {
        DontDestroyOnLoad(this);

        NeedPlaySound = true;
        ShakeEnable = false;
        shakeReady = true;
        // 0.05 / 0.6 ≈ 0.083, so each frame moves the smoothed value about 8% toward the new
        // reading.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Squared once here (3 becomes 9) so Update can compare against sqrMagnitude without a
        // square root.
        shakeDetectionThreshold *= shakeDetectionThreshold;

        lowPassValue = Input.acceleration;
    }

    public void Init(LuaFunction luaFuc,string sender)
    {
        senderRev = sender;
        ShakeEnable = true;
        
        if(sender == "UIMonsterShake")
        {
            ShakeEventForMonster = delegate()
            {
                luaFuc.Call();
            };
        }
        else if(sender == "UIMonsterShakeBack")
        {
            // senderRev is now "UIMonsterShakeBack", so later shakes go to the main callback.
            this.ShakeEventForMonster = null;
        }
        else
        {
            ShakeEventForMain = delegate()
            {
                luaFuc.Call();
            };
        }
    }

    public void ClickShakePhone()
    {
        if(ShakeEnable)
        {
            if(senderRev == "UIMonsterShake")
            {
                if (null != ShakeEventForMonster)
                {
                    ShakeEventForMonster();
                }
            }
            else
            {
                if (null != ShakeEventForMain)
                {
                    ShakeEventForMain();
                }
            }
        }
    }

    public void SetShakeEnable(bool pEnable)
    {
        ShakeEnable = pEnable;
    }

    void Update()
    {
        if (ShakeEnable == false)
            return;

        acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        // Raw minus smoothed keeps only sudden changes; a delta of (2,2,2) has squared length 12,
        // which passes the threshold of 9.
        deltaAcceleration = acceleration - lowPassValue;

        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold && shakeReady == true)
        {
            ShakePhone();
        }
    }

    void ShakePhone()
    {
        if (ShakeEnable == false)
        {
            return;
        }

        if (NeedPlaySound == true) {
            PlaySound();
        }

        Handheld.Vibrate();

        // StartCoroutine runs ResetShake only up to its wait, so shakeReady becomes true again 0.5
        // s after it is set false below.
        StartCoroutine(ResetShake());

        ClickShakePhone();

        shakeReady = false;
    }

    void PlaySound()
    {

    }

    IEnumerator ResetShake()
    {
        yield return new WaitForSeconds(0.5f);

        shakeReady = true;
    }

    float accelerometerUpdateInterval = 0.05f;
    float lowPassKernelWidthInSeconds = 0.6f;
    float shakeDetectionThreshold = 3.0f;

    float lowPassFilterFactor;

    Vector3 lowPassValue = Vector3.zero;
    Vector3 acceleration;
    Vector3 deltaAcceleration;

    bool shakeReady;
    string senderRev;
}
