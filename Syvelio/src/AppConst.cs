/*
 * Holds compile-time switches for native Lua libraries and one path under the Unity data folder.
 */
using UnityEngine;

public class AppConst
{


    public const bool UsePbc = true;                 //Protobuf生成的文件使用的native c实现, 需要编译库
    public const bool UseLpeg = true;                //用lpeg处理不规则的字符串\文本解析，如果是自己拼协议，需要自己学习lpeg
    public const bool UsePbLua = true;               //protobuf的解析器，操作pb非常方便
    public const bool UseCJson = true;               //一个C实现的json解析器
    public const bool UseSproto = true;              //一个C实现的轻量级的协议
    public const bool UseLuaSocket = true;           //提供了Lua客户端的Socket协议，如果自己写了Socket则不需要这个


    /// <summary>
    /// Built anew on every read from Application.dataPath, so it follows the running data folder.
    /// </summary>
    public static string uLuaPath
    {
        get
        {
            return Application.dataPath + "/Scripts/Util/CS2Lua";
        }
    }
}
