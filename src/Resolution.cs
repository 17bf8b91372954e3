/*
 * Static accessors that return the current screen width and height in pixels.
 */
using UnityEngine;

/// <summary>
/// 解像度
/// </summary>
public class Resolution
{
	public static int width
	{
		get
		{
			return UnityEngine.Screen.width;
		}
	}

	public static int height
	{
		get
		{
			return UnityEngine.Screen.height;
		}
	}

	//---------------------------------------------
	//	解像度を設定する
	//---------------------------------------------
	public static void SetScreenSize()
	{
	}
}
