/*
 * Makes AudioManager callable from Lua through ToLua. Register declares the class on a LuaState
 * and binds each Lua name to a static wrapper, plus a read-only Instance property, so scripts read
 * the shared instance from Instance and then call methods on it with colon syntax. Each wrapper
 * reads its arguments off the Lua stack, with the AudioManager at slot 1. It converts the rest to
 * C# types, calls the matching AudioManager method and returns how many values it pushed back.
 * Overloads are picked by argument count, and any exception becomes a Lua error instead of leaving
 * the callback.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes AudioManager to Lua: the shared Instance, the sound settings (volumes, switches, save),
/// the voice, record and custom-music calls, the pause/resume callbacks and the object and listener
/// helpers.
/// </summary>
public class AudioManagerWrap
{
    public static void Register(LuaState L)
    {
        // Every RegFunction and RegVar between BeginClass and EndClass attaches to this class, so
        // new bindings must go before EndClass.
        L.BeginClass(typeof(AudioManager), typeof(System.Object), null);
        L.RegFunction("SetMusicVolume", new LuaCSFunction(SetMusicVolume));
        L.RegFunction("SetFxVolume", new LuaCSFunction(SetFxVolume));
        L.RegFunction("SetMusicActive", new LuaCSFunction(SetMusicActive));
        L.RegFunction("SetFxActive", new LuaCSFunction(SetFxActive));
        L.RegFunction("SaveSetting", new LuaCSFunction(SaveSetting));
        L.RegFunction("AudioPause", new LuaCSFunction(AudioPause));
        L.RegFunction("AudioResume", new LuaCSFunction(AudioResume));
        L.RegFunction("CustomMusicStart", new LuaCSFunction(CustomMusicStart));
        L.RegFunction("CustomMusicStop", new LuaCSFunction(CustomMusicStop));
        L.RegFunction("VoiceStart", new LuaCSFunction(VoiceStart));
        L.RegFunction("VoiceStop", new LuaCSFunction(VoiceStop));
        L.RegFunction("PlayVoice", new LuaCSFunction(PlayVoice));
        L.RegFunction("StopVoice", new LuaCSFunction(StopVoice));
        L.RegFunction("StopSound", new LuaCSFunction(StopSound));
        L.RegFunction("RecordStart", new LuaCSFunction(RecordStart));
        L.RegFunction("RecordStop", new LuaCSFunction(RecordStop));
        L.RegFunction("SetObjectNoVolume", new LuaCSFunction(SetObjectNoVolume));
        L.RegFunction("AddAudioListener", new LuaCSFunction(AddAudioListener));
        // Gives Lua's tostring a C# implementation for AudioManager objects.
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // Only a getter is passed and the setter is null, so Lua can read Instance but has no
        // setter for it.
        L.RegVar("Instance", new LuaCSFunction(get_Instance), null);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetMusicVolume(IntPtr L)
    {
        try
        {
            // Two slots are needed: the AudioManager (passed by colon syntax) and the volume. A
            // dot call without self fails this check.
            ToLua.CheckArgsCount(L, 2);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            // luaL_checknumber raises a Lua error for a non-number and returns a double, which is
            // narrowed to float here.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            self.SetMusicVolume(arg0);
            // Zero is the number of return values pushed for Lua; the C# method returns nothing.
            return 0;
        }
        catch (Exception e)
        {
            // Catching here turns a C# exception into a Lua error, so it never unwinds through the
            // native Lua call.
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetFxVolume(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            self.SetFxVolume(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetMusicActive(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            // The second argument is checked as a boolean; this is the switch passed to
            // SetMusicActive.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            self.SetMusicActive(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetFxActive(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            self.SetFxActive(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SaveSetting(IntPtr L)
    {
        try
        {
            // Only self is expected, so any extra argument is rejected instead of ignored.
            ToLua.CheckArgsCount(L, 1);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            self.SaveSetting();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AudioPause(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            // Pauses through the shared AudioManager; AudioResume below is the matching call.
            self.AudioPause();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AudioResume(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            self.AudioResume();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CustomMusicStart(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            // CustomMusicStart and CustomMusicStop below take no arguments besides self.
            self.CustomMusicStart();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CustomMusicStop(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            self.CustomMusicStop();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int VoiceStart(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            // VoiceStart and VoiceStop below forward to the same-named AudioManager methods with
            // only self.
            self.VoiceStart();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int VoiceStop(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            self.VoiceStop();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int PlayVoice(IntPtr L)
    {
        try
        {
            // The stack height is the argument count including self, so one voice name makes 2 and
            // a name plus callback makes 3.
            int count = LuaDLL.lua_gettop(L);
            // This branch skips the type check and relies on CheckString to raise an error if slot
            // 2 is not a string.
            if (count == 2)
            {
                AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
                string arg0 = ToLua.CheckString(L, 2);
                self.PlayVoice(arg0);
                return 0;
            }
            else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(AudioManager), typeof(string), typeof(EventCallBack)))
            {
                AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
                string arg0 = ToLua.CheckString(L, 2);
                // The Lua function at slot 3 is wrapped in an EventCallBack delegate, so the C#
                // side can call back into Lua.
                EventCallBack arg1 = DelegateFactory.CreateDelegate(typeof(EventCallBack), ToLua.ToLuaFunction(L, 3)) as EventCallBack;
                self.PlayVoice(arg0, arg1);
                return 0;
            }
            else
            {
                // Any other count, or three arguments that fail the type check, ends with this Lua
                // error.
                return LuaDLL.luaL_throw(L, "invalid arguments to method: AudioManager.PlayVoice");
            }
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int StopVoice(IntPtr L)
    {
        try
        {
            // Chooses one of three StopVoice overloads by argument count: none, a name, or a name
            // and a number.
            int count = LuaDLL.lua_gettop(L);
            if (count == 1)
            {
                AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
                self.StopVoice();
                return 0;
            }
            else if (count == 2)
            {
                AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
                string arg0 = ToLua.CheckString(L, 2);
                self.StopVoice(arg0);
                return 0;
            }
            else if (count == 3)
            {
                AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
                string arg0 = ToLua.CheckString(L, 2);
                // The number is truncated toward zero by the int cast, so 2.9 from Lua arrives as
                // 2.
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
                self.StopVoice(arg0, arg1);
                return 0;
            }
            else
            {
                return LuaDLL.luaL_throw(L, "invalid arguments to method: AudioManager.StopVoice");
            }
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int StopSound(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            // Forwards to StopSound with only self.
            self.StopSound();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RecordStart(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            // RecordStart and RecordStop below take no arguments besides self.
            self.RecordStart();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RecordStop(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            self.RecordStop();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetObjectNoVolume(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
            // The second argument must be a UnityEngine.GameObject; CheckUnityObject raises a Lua
            // error for anything else.
            UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
            self.SetObjectNoVolume(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddAudioListener(IntPtr L)
    {
        try
        {
            // Same count-based dispatch as StopVoice: a name alone, or a name plus an integer.
            int count = LuaDLL.lua_gettop(L);
            if (count == 2)
            {
                AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
                string arg0 = ToLua.CheckString(L, 2);
                self.AddAudioListener(arg0);
                return 0;
            }
            else if (count == 3)
            {
                AudioManager self = (AudioManager)ToLua.CheckObject(L, 1, typeof(AudioManager));
                string arg0 = ToLua.CheckString(L, 2);
                // Like StopVoice, the second number is cast to int, so fractional values are
                // truncated.
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
                self.AddAudioListener(arg0, arg1);
                return 0;
            }
            else
            {
                return LuaDLL.luaL_throw(L, "invalid arguments to method: AudioManager.AddAudioListener");
            }
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Instance(IntPtr L)
    {
        try
        {
            // Pushes the current AudioManager.Instance and returns 1, which is the single value
            // Lua receives from the property read.
            ToLua.PushObject(L, AudioManager.Instance);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
