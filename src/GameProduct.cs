/*
 * Holds one product's fields in a layout for native interop, each string marshaled as a
 * null-terminated char pointer.
 */
using System.Runtime.InteropServices;

//商品信息
public struct GameProduct
{
	[MarshalAs(UnmanagedType.LPStr)]
	public string ID;
	[MarshalAs(UnmanagedType.LPStr)]
	public string Name;
	[MarshalAs(UnmanagedType.LPStr)]
	public string Describe;
	[MarshalAs(UnmanagedType.LPStr)]
	public string Currency;
	public double Amount;
	public double Amount_usd;
	public uint Coin;
}
