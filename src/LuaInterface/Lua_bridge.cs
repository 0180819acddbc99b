/*
 * Declares types that cross between managed and native code. The delegates take a raw Lua state
 * pointer, and descriptors cover reading values off the Lua stack. Plain structs with string
 * fields marshaled as C strings carry version, server group and role data.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
namespace LuaInterface
{
    /// <summary>
    /// Cdecl matches the Lua C API convention, so this delegate can be passed to native code as a
    /// function pointer; the returned int is how many results were pushed.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr luaState);
    
    public delegate int LuaFunctionCallback(System.IntPtr luaState);
    
    public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);

    public delegate byte[] ReadLuaFile(string name);

    internal delegate object ExtractValue(IntPtr luaState, int stackPos);

    public interface ILuaGeneratedType
    {
        LuaTable __luaInterface_getLuaTable();
    }

    public struct ReaderInfo
    {
        public string chunkData;
        public bool finished;
    }

    internal struct LuaClassType
    {
        public Type klass;
        public Type[][] returnTypes;
    }

    /// <summary>
    /// Describes reading one argument: extractValue converts the value at a stack position, and a
    /// params array is collected as paramsArrayType.
    /// </summary>
    internal struct MethodArgs
    {
        public int index;
        public ExtractValue extractValue;
        public bool isParamsArray;
        public Type paramsArrayType;
    }

    public enum LuaThreadStatus
    {
        /// <summary>
        /// Codes follow the Lua C API, where zero means success and so has no member here.
        /// </summary>
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
    }
}

public struct KVPair
{
    [MarshalAs(UnmanagedType.LPStr)]
    public string Key;
    [MarshalAs(UnmanagedType.LPStr)]
    public string Value;
}

public struct GameVersion
{
    public byte MajorVersion;
    public byte MinorVersion;
    public byte RevisionVersion;
    /// <summary>
    /// A zero-initialized struct reads as VERSION_UNKNOWN, since that member is zero.
    /// </summary>
    public GameVersionStatus Status;
    [MarshalAs(UnmanagedType.LPStr)]
    public string Notice;
    [MarshalAs(UnmanagedType.LPStr)]
    public string DownloadURL;
    [MarshalAs(UnmanagedType.LPStr)]
    public string UpdateURL;
}

public enum GameVersionStatus
{
    VERSION_UNKNOWN = 0,
    VERSION_NORAML = 1,
    VERSION_LIMITED = 2,
    VERSION_OVERDUE = 3,
}

//服务器分组信息
public struct GameGroup
{
    public uint ID;
    [MarshalAs(UnmanagedType.LPStr)]
    public string Name;
    public GameGroupStatus Status;
    [MarshalAs(UnmanagedType.LPStr)]
    public string ServerIP;
    public ushort ServerPort;
    /// <summary>
    /// Bytes rather than bool, since a bool field marshals as four bytes by default.
    /// </summary>
    public byte IsRecommend;
    public byte IsInitialed;
}

//服务器分组状态
public enum GameGroupStatus
{
    GROUP_UNKNOWN = 0,
    GROUP_CLOSE = 1,
    GROUP_NORMAL = 2,
    GROUP_BUSY = 3,
    GROUP_FULL = 4,
}

public struct GameGroupArray
{
    public GameGroup[] serverArray;
}


//游戏中角色
public struct GameRole
{
    public uint ID;
    [MarshalAs(UnmanagedType.LPStr)]
    public string Name;

    public uint Type;
    public uint Level;
    public uint VIP;
    [MarshalAs(UnmanagedType.LPStr)]
    public string CreateTime;
    [MarshalAs(UnmanagedType.LPStr)]
    public string LastLoginTime;
    public uint OwnerGroupID;
    public uint LastGroupID;
    public IntPtr FeaturesPtr;
}
