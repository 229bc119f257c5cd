/*
 * Declares the shapes shared by the Lua bridge: callback signatures that take a native state
 * pointer, small records for argument extraction and chunk reading, and enums mirroring native Lua
 * constants.
 */
namespace LuaInterface
{
    using System;

    /// <summary>
    /// Follows the native Lua C function shape: it gets the state pointer and returns how many
    /// values it pushed.
    /// </summary>
    public delegate int LuaCSFunction(IntPtr luaState);
    public delegate int LuaFunctionCallback(IntPtr luaState);
    public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);

    internal delegate object ExtractValue(IntPtr luaState, int stackPos);

    public struct ReaderInfo
    {
        public string chunkData;
        public bool finished;
    }

    internal struct MethodArgs
    {
        public int index;
        public ExtractValue extractValue;
        public bool isParamsArray;
        public Type paramsArrayType;
    }

    internal struct LuaClassType
    {
        public Type klass;
        public Type[][] returnTypes;
    }

    public interface ILuaGeneratedType
    {
        LuaTable __luaInterface_getLuaTable();
    }

    /// <summary>
    /// Values must equal the native Lua type tags, so members are listed out of numeric order but
    /// keep those numbers.
    /// </summary>
    public enum LuaTypes : int
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TBOOLEAN = 1,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
        LUA_TLIGHTUSERDATA = 2
    }

    public enum LuaThreadStatus : int
    {
        /// <summary>
        /// No member is 0, the value the native library uses for success.
        /// </summary>
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5
    }

    public enum LuaGCOptions : int
    {
        LUA_GCSTOP = 0,
        LUA_GCRESTART = 1,
        LUA_GCCOLLECT = 2,
        LUA_GCCOUNT = 3,
        LUA_GCCOUNTB = 4,
        LUA_GCSTEP = 5,
        LUA_GCSETPAUSE = 6,
        LUA_GCSETSTEPMUL = 7
    }
}
