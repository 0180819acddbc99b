/*
 * Declares the managed entry points into the native library named by libFile, so the rest of the
 * program calls it through plain static methods. Every import uses the Cdecl convention, and every
 * string argument is marshaled in only, as a null-terminated ANSI string. Operations that finish
 * later take a CalvotorSDK_CallBack, which native code invokes with an int result code and a raw
 * data pointer. The class keeps no delegate alive, so a caller must hold its own reference for as
 * long as native code may call back, as CalvotorEventCallBack does with its static fields.
 * Functions returning IntPtr hand back unmanaged pointers that nothing here reads.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;


public class CalvotorDLL
{
	/// <summary>
	/// Every import below names this library, so changing this value retargets all of them at once.
	/// </summary>
	private const string libFile = "aonesdk";
	/// <summary>
	/// The delegate is declared Cdecl to match the imports. The data argument arrives as a bare
	/// pointer that each receiver decodes itself, for example as the null-terminated pointer array
	/// read in CalvotorEventCallBack.
	/// </summary>
	[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
	public delegate void CalvotorSDK_CallBack(int retCode, IntPtr data);
	
	/// <summary>
	/// CalvotorEventCallBack.Init passes the loaded config text here.
	/// </summary>
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void set_config_data([MarshalAs(UnmanagedType.LPStr), In] string data);

	/// <summary>
	/// InitSDK ignores the int this returns and learns the outcome only through the callback.
	/// </summary>
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern int init_sdk(CalvotorSDK_CallBack func);

	/// <summary>
	/// Returned pointers must be read with Marshal by the caller; nothing in this class copies or
	/// frees them.
	/// </summary>
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern IntPtr get_all_langs();
	
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern int select_lang([MarshalAs(UnmanagedType.LPStr), In] string lang);
	
	/// <summary>
	/// CheckVersion fills these from a dotted version string, so each part must fit in a byte (0 to
	/// 255).
	/// </summary>
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void check_version(byte majorVersion, byte minorVersion, byte revisionVersion, CalvotorSDK_CallBack func);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern IntPtr get_game_version();
	
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void set_oAuth_type([MarshalAs(UnmanagedType.LPStr), In] string oauth_type);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void login(CalvotorSDK_CallBack func);
	
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void OAuthLoginAsync(CalvotorSDK_CallBack func);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void OAuthBindAsync(CalvotorSDK_CallBack func);

	/// <summary>
	/// This is the callback form and QuickLogin below is the direct form; both return an int.
	/// </summary>
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern int QuickLoginAsync(CalvotorSDK_CallBack func);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern int QuickLogin();

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern int CalvotorRegister([MarshalAs(UnmanagedType.LPStr), In] string account, [MarshalAs(UnmanagedType.LPStr), In] string password);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern int CalvotorLogin([MarshalAs(UnmanagedType.LPStr), In] string account, [MarshalAs(UnmanagedType.LPStr), In] string password);
	
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern int CalvotorLoginAsync([MarshalAs(UnmanagedType.LPStr), In] string account, [MarshalAs(UnmanagedType.LPStr), In] string password, CalvotorSDK_CallBack func);
	
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern uint user_id();

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern uint user_token();

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern IntPtr get_all_groups();

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern IntPtr get_all_roles();

	/// <summary>
	/// type and owner_groupid are passed as unsigned 32-bit values; the string arguments follow the
	/// same ANSI rule as the rest.
	/// </summary>
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void create_role([MarshalAs(UnmanagedType.LPStr), In] string name, uint type, [MarshalAs(UnmanagedType.LPStr), In] string features, uint owner_groupid, CalvotorSDK_CallBack func);

	/// <summary>
	/// SelectRoleAndGroup reaches this with an int server ID cast to uint.
	/// </summary>
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void select_role_and_group( uint role_id, uint group_id, CalvotorSDK_CallBack func);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern IntPtr get_selected_role();

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern IntPtr get_selected_group();
	
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void check_isEnable_localPay(CalvotorSDK_CallBack func);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern IntPtr get_all_products();

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void set_pay_channel([MarshalAs(UnmanagedType.LPStr), In] string payChannel);

	/// <summary>
	/// Both strings cross as ANSI text; the result comes back only through func.
	/// </summary>
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void pay( [MarshalAs(UnmanagedType.LPStr), In] string product_id, [MarshalAs(UnmanagedType.LPStr), In] string cp_ext, CalvotorSDK_CallBack func);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void logout(CalvotorSDK_CallBack func);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void exit_game();

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern int has_exit_ui();

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void set_alias([MarshalAs(UnmanagedType.LPStr), In] string alias, CalvotorSDK_CallBack func);
	
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void set_analytics_sdk([MarshalAs(UnmanagedType.LPStr), In] string sdkName);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void log_event([MarshalAs(UnmanagedType.LPStr), In] string eventId);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void log_event_with_params([MarshalAs(UnmanagedType.LPStr), In] string eventId, [MarshalAs(UnmanagedType.LPStr), In] string info);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void log_page_start([MarshalAs(UnmanagedType.LPStr), In] string pageName);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void log_page_end([MarshalAs(UnmanagedType.LPStr), In] string pageName);
	
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void set_share_sdk([MarshalAs(UnmanagedType.LPStr), In] string sdkName);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void share([MarshalAs(UnmanagedType.LPStr), In] string info, CalvotorSDK_CallBack func);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void add_notify([MarshalAs(UnmanagedType.LPStr), In] string info);

	/// <summary>
	/// Clears one notification by its int ID, while clear_all_notify takes no argument.
	/// </summary>
	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void clear_notify(int notifyId);

	[DllImport(libFile, CallingConvention=CallingConvention.Cdecl)]
	public static extern void clear_all_notify();
}
