/*
 * Looks up display text for a key through the Lua function TextUtil.getText, reached via one
 * lazily created shared instance; a null or empty key returns an empty string without calling Lua.
 */
using UnityEngine;
using LuaInterface;

//本地化管理器
class LocalizationManager
{
    private static LocalizationManager instance = null;

    public static LocalizationManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LocalizationManager();
            }
            return instance;
        }
    }

    //获取文本
    public string GetText(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return string.Empty;
        }

        string value = string.Empty;
        try
        {
            object[] results = LuaManager.getInstance().CallFunction("TextUtil.getText", key);
            // Only the first Lua result is used, and any exception is logged and leaves the empty
            // string.
            value = results[0].ToString();
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
        return value;
    }
}
