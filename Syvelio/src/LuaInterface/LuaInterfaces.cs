/*
 * Declares bit-flag enums for operator and object kinds, callback and chunk-reader delegates that
 * take a native Lua state pointer, and a struct carrying chunk text plus a finished flag.
 */
using System;

// resolve conflict of object result type in xlua
public enum MetaOp
{
    None = 0,
    Add = 0x1,
    Sub = 0x2,
    Mul = 0x4,
    Div = 0x8,
    Eq = 0x10,
    Neg = 0x20,
    /// <summary>
    /// ALL ORs every single-bit operator flag, so it equals 0x3F.
    /// </summary>
    ALL = Add | Sub | Mul | Div | Eq | Neg
}

public enum ObjAmbig
{
    None = 0,
    U3dObj = 0x1,
    NetObj = 0x2,
    All = U3dObj | NetObj
}

namespace LuaInterface
{
	public delegate int LuaFunctionCallback(IntPtr luaState);

	public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);

	public delegate byte[] ReadLuaFile(string name);

	public interface ILuaGeneratedType
	{
	    LuaTable __luaInterface_getLuaTable();
	}

	public struct ReaderInfo
	{
	    public string chunkData;
	    public bool finished;
	}
}
