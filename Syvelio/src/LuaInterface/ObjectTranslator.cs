/*
 * Internal value types: one pairs a class type with per-method return type arrays, the other
 * describes how one method argument is read from a Lua stack position.
 */
using UnityEngine;
using System;

namespace LuaInterface
{
    internal delegate object ExtractValue(IntPtr luaState, int stackPos);

    internal struct LuaClassType
    {
        public Type klass;
        public Type[][] returnTypes; // used for fast pick match method
    }

    internal struct MethodArgs
    {
        public int index;
        public ExtractValue extractValue;
        public bool isParamsArray;
        public Type paramsArrayType;
    }

	 
}
