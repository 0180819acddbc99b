/*
 * Holds one named pending SDK result. RetCode starts at a sentinel until a callback overwrites it
 * along with ParamMap, and WaitCallBack yields each frame until that happens.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class CalvotorMethod
{
	private static readonly int InvalidRetCode = -1000;
	public string MethodName; // 方法名
	public int RetCode; // 返回值
	public Dictionary<string, string> ParamMap; // 参数表
	public Action<int, Dictionary<string, string>> ParamFunc; 

	public CalvotorMethod(string methodName)
	{
		MethodName = methodName;
		RetCode = InvalidRetCode;
		ParamMap = null;
		ParamFunc = null;
	}

	public CalvotorMethod(string methodName, Action<int, Dictionary<string, string>> paramFunc) : this(methodName)
	{
		ParamFunc = paramFunc;
	}

	// 等待回调参数
	public IEnumerator WaitCallBack()
	{
		// There is no timeout, so a callback that never arrives keeps this coroutine running.
		while (InvalidRetCode == RetCode)
		{
			yield return null;
		}
	}
}
