using UnityEngine;

public enum ENNetState
{
    enNone,         //没有

    enConnected,    //连接成功

    enConnectFail,	//连接失败

    enDisconnected, //连接断开

    enClosed        //长连接已经关闭
}

public enum ObjAmbig
{
    None = 0,
    U3dObj = 1,
    NetObj = 2,
    /// <summary>
    /// All is U3dObj | NetObj (1 | 2 = 3), so members combine as bits.
    /// </summary>
    All = 3
}
