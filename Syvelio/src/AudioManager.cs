/*
 * A singleton, created on first use, that wraps the sound engine. It posts and stops named events,
 * either on a caller's object or on shared emitter objects found by name in the scene, and it
 * switches music through state groups. Music and effects each keep a volume and an on/off flag
 * here, and each setter pushes them to two RTPC parameters through UpdateSound. LoadSetting reads
 * these four values from PlayerPrefs and applies them. SaveSetting writes them back and must be
 * called for changes to persist. Only one end-of-voice delegate is held at a time, in
 * eventCallBack.
 */
using UnityEngine;
using LuaInterface;
using System.Collections.Generic;

public class AudioManager
{

    /// <summary>
    /// This is the clamp ceiling for both volumes and the constructor default, and half of it is
    /// the LoadSetting default: 50 when it is 100.
    /// </summary>
    public static float MaxVolume = 100;//最大值

    private struct ParamID
    {
        public static string GlobalVoiceVolume = "globalVoiceVolume";
        public static string MusicVoiceVolume = "musicVoiceVolume";
        public static string FxVoiceVolume = "fxVoiceVolume";
    };

    /// <summary>
    /// Set on the first read of Instance and never cleared in this class.
    /// </summary>
    private static AudioManager instance = null;
    private GameObject _soundObj;
    private GameObject _voiceObj;
    private GameObject _audioSetting;
    public global::EventCallBack eventCallBack;


    /// <summary>
    /// Starts at full volume with both channels on, but nothing reaches the engine until a setter
    /// or LoadSetting runs UpdateSound.
    /// </summary>
    private AudioManager()
    {
        MusicActive = true;
        MusicVolume = MaxVolume;

        FxActive = true;
        FxVolume = MaxVolume;
    }

    public static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AudioManager();
            }
            return instance;
        }
    }

    public GameObject SoundObj
    {
        // A failed Find is not cached, so each access retries until the object exists. A destroyed
        // cached object compares equal to null under Unity's overloaded ==, so it is looked up
        // again.
        get
        {
            if (_soundObj == null)
            {
                _soundObj = GameObject.Find("Prefabs/Sound/AudioManager");
                if (_soundObj != null)
                {
                    // Adds an emitter component, with environment awareness off, only if the found
                    // object lacks one.
                    AkGameObj akGameObj = _soundObj.GetComponent<AkGameObj>();
                    if (akGameObj == null)
                    {
                        akGameObj = _soundObj.AddComponent<AkGameObj>();
                        akGameObj.isEnvironmentAware = false;
                    }
                }
            }
            return _soundObj;
        }
    }

    public GameObject VoiceObj
    {
        get
        {
            if (_voiceObj == null)
            {
                // VoiceObj and AudioSetting search for the same name, so both normally resolve to
                // the same scene object.
                _voiceObj = GameObject.Find("AudioManager");
                if (_voiceObj != null)
                {
                    AkGameObj akGameObj = _voiceObj.GetComponent<AkGameObj>();
                    if (akGameObj == null)
                    {
                        akGameObj = _voiceObj.AddComponent<AkGameObj>();
                        akGameObj.isEnvironmentAware = false;
                    }
                }
            }
            return _voiceObj;
        }
    }

    public GameObject AudioSetting
    {
        get
        {
            if (_audioSetting == null)
            {
                _audioSetting = GameObject.Find("AudioManager");
                if (_audioSetting != null)
                {
                    AkGameObj akGameObj = _audioSetting.GetComponent<AkGameObj>();
                    if (akGameObj == null)
                    {
                        akGameObj = _audioSetting.AddComponent<AkGameObj>();
                        akGameObj.isEnvironmentAware = false;
                    }
                }
            }

            return _audioSetting;
        }
    }

    /// <summary>
    /// These properties change only through the setters and LoadSetting, which all end in
    /// UpdateSound.
    /// </summary>
    public bool MusicActive { get; private set; }
    public float MusicVolume { get; private set; }

    public bool FxActive { get; private set; }
    public float FxVolume { get; private set; }


    public uint PlaySound(string eventName, GameObject gameObj)
    {
        // Stays 0 and is returned as-is when the name is empty or the object is null.
        uint playingId = 0;
        if (eventName != null && eventName != string.Empty && gameObj != null)
        {
            playingId = AkSoundEngine.PostEvent(eventName, gameObj);
        }
        return playingId;
    }


    public void PlaySound(string eventName)
    {
        if (eventName != null && eventName != string.Empty)
        {
            // Posts on the shared SoundObj rather than on a caller's object, so the sound carries
            // that object's position.
            AkSoundEngine.PostEvent(eventName, SoundObj);
        }
    }


    public void StopSound(string eventName, GameObject gameObj, int timeFadeOut = 300)
    {
        if (eventName != null && eventName != string.Empty && gameObj != null)
        {
            // The fade is clamped to 0–10000 ms: 20000 becomes 10000 and -5 becomes 0. Only
            // instances of this event on gameObj stop.
            timeFadeOut = Mathf.Clamp(timeFadeOut, 0, 10000);
            AkSoundEngine.ExecuteActionOnEvent(eventName, AkActionOnEventType.AkActionOnEventType_Stop, gameObj, timeFadeOut, AkCurveInterpolation.AkCurveInterpolation_Linear);
        }
    }


    public void StopSound()
    {
        // Stops through a dedicated Stop_Sound event on AudioSetting instead of naming a single
        // event.
        AkSoundEngine.PostEvent("Stop_Sound", AudioSetting);
    }


    /// <summary>
    /// Ignores all engine arguments and runs the delegate stored when the event ends. That is the
    /// delegate from the latest PlayVoice call that passed one, even if the ending voice was posted
    /// earlier.
    /// </summary>
    private void CallBack(object in_cookie, AkCallbackType in_type, object in_info)
    {
        if (eventCallBack != null)
        {
            eventCallBack();
        }
    }

    public void PlayVoice(string eventName, global::EventCallBack callBack = null)
    {
        if (eventName != null && eventName != string.Empty)
        {
            // End-of-event notification is requested only when a delegate is given. Without one,
            // eventCallBack keeps its previous value.
            if (callBack != null)
            {
                eventCallBack = callBack;
                AkSoundEngine.PostEvent(eventName, VoiceObj, (uint)AkCallbackType.AK_EndOfEvent, CallBack, null);
            }
            else
            {
                AkSoundEngine.PostEvent(eventName, VoiceObj);
            }
        }

    }

    public void StopVoice(string eventName, int timeFadeOut = 200)
    {
        // The fade is clamped before the check. Reading VoiceObj here may trigger its scene
        // lookup.
        timeFadeOut = Mathf.Clamp(timeFadeOut, 0, 10000);
        if (eventName != null && eventName != string.Empty && VoiceObj != null)
        {
            AkSoundEngine.ExecuteActionOnEvent(eventName, AkActionOnEventType.AkActionOnEventType_Stop, VoiceObj, timeFadeOut, AkCurveInterpolation.AkCurveInterpolation_Linear);
        }
    }

    public void StopVoice()
    {
        // Posts the Stop_Voice_Dialogue event on AudioSetting instead of naming a voice event.
        AkSoundEngine.PostEvent("Stop_Voice_Dialogue", AudioSetting);
    }


    public void SetState(string stateGroup, string state)
    {
        // Sets the state globally, with no game object attached.
        AkSoundEngine.SetState(stateGroup, state);
    }


    public void AddAudioListener(string gameObjID, int listenerID = 0)
    {
        // gameObjID is passed to GameObject.Find, so it is a scene name or path, not a numeric id.
        GameObject obj = GameObject.Find(gameObjID);
        if (obj != null)
        {
            // Adds a new listener component on every call, so calling twice on one object leaves
            // two listeners.
            AkAudioListener akListener = obj.AddComponent<AkAudioListener>();
            if (akListener != null)
            {
                akListener.listenerId = listenerID;
            }
        }
        else
        {
            Debug.LogError("Sound:Cannot Find the ListenerObj");
        }
    }


    public void SetMusicVolume(float volume)
    {
        // For example, 150 becomes 100 and -3 becomes 0 before the value is stored and pushed.
        volume = Mathf.Clamp(volume, 0, MaxVolume);
        MusicVolume = volume;
        UpdateSound();
    }

    public void SetMusicActive(bool active)
    {
        MusicActive = active;
        UpdateSound();
    }



    public void SetFxVolume(float volume)
    {
        volume = Mathf.Clamp(volume, 0, MaxVolume);
        FxVolume = volume;
        UpdateSound();
    }

    public void SetFxActive(bool active)
    {
        FxActive = active;
        UpdateSound();
    }


    /// <summary>
    /// Disables the five sound components on obj and its active descendants. Disabling a component
    /// runs its OnDisable, so MenuSound and EffectSound may post their close or over sounds as part
    /// of this.
    /// </summary>
    public void SetObjectNoVolume(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        List<System.Type> lstType = new List<System.Type>()
        {
            typeof(AnimSound),
            typeof(MenuSound),
            typeof(ButtonSound),
            typeof(EffectSound),
            typeof(ToggleSound)
        };

        // GetComponentsInChildren without arguments includes obj itself and skips inactive
        // descendants.
        Transform[] allComponents = obj.GetComponentsInChildren<Transform>();

        for (int i = 0, count = allComponents.Length; i < count; i++)
        {
            Transform tf = allComponents[i];
            for (int j = 0, len = lstType.Count; j < len; j++)
            {
                // GetComponent returns only the first component of each type, so a duplicate on
                // the same object stays enabled.
                MonoBehaviour script = tf.GetComponent(lstType[j]) as MonoBehaviour;
                if (script != null)
                {
                    script.enabled = false;
                }
            }

        }


    }


    /// <summary>
    /// Without a game object, both RTPCs are set globally. An inactive channel is sent 0 while its
    /// stored volume is kept, so reactivating it restores the earlier level.
    /// </summary>
    private void UpdateSound()
    {
        if (MusicActive)
        {
            AkSoundEngine.SetRTPCValue(ParamID.MusicVoiceVolume, MusicVolume);
        }
        else
        {
            AkSoundEngine.SetRTPCValue(ParamID.MusicVoiceVolume, 0);
        }

        if (FxActive)
        {
            AkSoundEngine.SetRTPCValue(ParamID.FxVoiceVolume, FxVolume);
        }
        else
        {
            AkSoundEngine.SetRTPCValue(ParamID.FxVoiceVolume, 0);
        }
    }


    public void LoadSetting()
    {
        int musicActiveSetting = PlayerPrefs.GetInt("MUSIC_ACTIVE", -1);
        // The -1 sentinel marks a missing key and means on; 0 means off; any other stored value
        // also means on.
        MusicActive = musicActiveSetting == -1 ? true : musicActiveSetting == 0 ? false : true;
        // Loaded volumes are not clamped, unlike values passed to SetMusicVolume and SetFxVolume.
        MusicVolume = PlayerPrefs.GetFloat("MUSIC_VOLUME", MaxVolume / 2);

        int fxActiveSetting = PlayerPrefs.GetInt("FX_ACTIVE", -1);
        FxActive = fxActiveSetting == -1 ? true : fxActiveSetting == 0 ? false : true;
        FxVolume = PlayerPrefs.GetFloat("FX_VOLUME", MaxVolume / 2);
        UpdateSound();
    }

    public void SaveSetting()
    {
        // Stores the flags as 1 and 0, the values LoadSetting maps back to on and off.
        PlayerPrefs.SetInt("MUSIC_ACTIVE", MusicActive ? 1 : 0);
        PlayerPrefs.SetFloat("MUSIC_VOLUME", MusicVolume);

        PlayerPrefs.SetInt("FX_ACTIVE", FxActive ? 1 : 0);
        PlayerPrefs.SetFloat("FX_VOLUME", FxVolume);
    }


    [NoToLua]
    public void Home()//歌曲-主界面
    {
        SetState("Music", "Home");
    }

    [NoToLua]
    public void World()//歌曲-地图和引导
    {
        SetState("Music", "World");
    }

    /// <summary>
    /// Each inner group is set first, then Music, so every group already holds its value when Music
    /// is set to World.
    /// </summary>
    [NoToLua]
    public void Battle()//歌曲-战斗
    {
        SetState("World", "Battle");
        SetState("Music", "World");
    }

    [NoToLua]
    public void Explore()//歌曲-探险
    {
        SetState("World", "Explore");
        SetState("Music", "World");
    }

    /// <summary>
    /// Sets all three levels of the state hierarchy, from Battle through World to Music, in
    /// inner-to-outer order.
    /// </summary>
    [NoToLua]
    public void FightStart()//战斗
    {
        SetState("Battle", "Fight_Start");
        SetState("World", "Battle");
        SetState("Music", "World");
    }

    [NoToLua]
    public void FightEnd()//战斗结算
    {
        SetState("Battle", "Fight_End");
        SetState("World", "Battle");
        SetState("Music", "World");
    }

    [NoToLua]
    public void FireStart()//竞技
    {
        SetState("Battle", "Fire_Fight");
        SetState("World", "Battle");
        SetState("Music", "World");
    }

    [NoToLua]
    public void FireEnd()//竞技结算
    {
        SetState("Battle", "Fire_End");
        SetState("World", "Battle");
        SetState("Music", "World");
    }

    [NoToLua]
    public void Spy()//搜索敌人
    {
        SetState("Battle", "Spy");
        SetState("World", "Battle");
        SetState("Music", "World");
    }

    public void VoiceStart()
    {
        AkSoundEngine.PostEvent("Voice_Start", AudioSetting);
    }

    public void VoiceStop()
    {
        AkSoundEngine.PostEvent("Voice_Stop", AudioSetting);
    }

    /// <summary>
    /// 开始录制
    /// </summary>
    public void RecordStart()
    {
        AkSoundEngine.PostEvent("Record_Start", AudioSetting);
    }

    /// <summary>
    /// 结束录制
    /// </summary>
    public void RecordStop()
    {
        AkSoundEngine.PostEvent("Record_Stop", AudioSetting);
    }

    /// <summary>
    /// 播放自定义背景音乐
    /// </summary>
    public void CustomMusicStart()
    {
        AkSoundEngine.MuteBackgroundMusic(true);
    }
    /// <summary>
    /// 停止播放自定义背景音乐
    /// </summary>
    public void CustomMusicStop()
    {
        AkSoundEngine.MuteBackgroundMusic(false);
    }


    #region 系统回调
    /// <summary>
    /// 应用挂起
    /// </summary>
    public void AudioPause()
    {
        AkSoundEngine.PostEvent("Stop_Sound", AudioSetting);
        AkSoundEngine.Suspend();
    }
    /// <summary>
    /// 应用唤醒
    /// </summary>
    public void AudioResume()
    {
        AkSoundEngine.WakeupFromSuspend();
    }
    #endregion

}
