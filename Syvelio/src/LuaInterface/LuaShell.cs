using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
using System.Text;
using Encoding = System.Text.Encoding;
#endif
using System;

namespace LuaInterface
{
    public struct LuaMethod
    {
        public string name;
        public LuaCSFunction func;

        public LuaMethod(string str, LuaCSFunction f)
        {
            name = str;
            func = f;
        }
    }

    public struct LuaField
    {
        public string name;
        public LuaCSFunction getter;
        public LuaCSFunction setter;

        public LuaField(string str, LuaCSFunction g, LuaCSFunction s)
        {
            name = str;
            getter = g;
            setter = s;
        }
    }

    public class NoToLuaAttribute : System.Attribute
    {
        public NoToLuaAttribute()
        {
        }
    }

    public class OnlyGCAttribute : System.Attribute
    {
        public OnlyGCAttribute()
        {
        }
    }

    public class UseDefinedAttribute : System.Attribute
    {
        public UseDefinedAttribute()
        {
        }
    }

    public class LuaStringBuffer
    {
        public byte[] buffer;

        public LuaStringBuffer(IntPtr source, int len)
        {
            buffer = new byte[len];
            System.Runtime.InteropServices.Marshal.Copy(source, buffer, 0, len);
        }

        public LuaStringBuffer(byte[] buf)
        {
            buffer = buf;
        }
    }

    public class LuaRef
    {
        public IntPtr L;
        public int reference;

        public LuaRef(IntPtr L, int reference)
        {
            this.L = L;
            this.reference = reference;
        }
    }
}
