/*
 * Static helpers for screen scaling, turning a direction to the right, cached screen density,
 * device-resolution checks and one-shot timers.
 */
using UnityEngine;
using System;

public class Utility {

	//横の倍率を解像度の違いを加味してピクセルに変換
	public static int ScalingWidth( int w )
	{
		float scale = Resolution.width/Define.BASE_SCREEN_WIDTH;
		return (int)(scale*w);
	}

	//縦の倍率を解像度の違いを加味してピクセルに変換
	public static int ScalingHeight( int h )
	{
		float scale = Resolution.height/Define.BASE_SCREEN_HEIGHT;
		return (int)(scale*h);
	}

	//縦をアスペクト比の違いを補正して加味する
	public static float ScalingHeightAspect( float y )
	{
		float baseAspect = Define.BASE_SCREEN_HEIGHT/Define.BASE_SCREEN_WIDTH;
		float newAspect = (float)Resolution.height/Resolution.width;
		// Divides out the base height/width ratio and applies the screen's own ratio: with a base
		// ratio of 0.5625 and a screen ratio of 0.75, y = 845 becomes about 1126.7.
		float scale = y/baseAspect;
		return scale*newAspect;
	}

	//右回転した時の方向を取得
	public static Define.Direction TurnRightDirection( Define.Direction dir )
	{
		// Down is also the result for any value outside the four cases.
		Define.Direction ret = Define.Direction.Down;
		switch( dir )
		{
		case Define.Direction.Down: {ret = Define.Direction.Left; break;}
		case Define.Direction.Up: {ret = Define.Direction.Right; break;}
		case Define.Direction.Right: {ret = Define.Direction.Down; break;}
		case Define.Direction.Left: {ret = Define.Direction.Up; break;}
		}
		return ret;
	}
	
	//何もしない
	public static void Nothing(){}

	//画面密度を取得
	private static float? _Density = null;
	public static float GetDensity()
	{
		// The plugin is asked only once; later calls return the cached value.
		if( !_Density.HasValue ){
			_Density = Plugins.GetDensity();
		}
		return _Density.Value;
	}

	public static bool IsIphone4()
	{
		return (Resolution.width == 960 && Resolution.height == 640);
	}

	public static bool IsIphone5()
	{
		return (Resolution.width == 1136 && Resolution.height == 640);
	}

	//タイマー
	public static void SetTimer( float sec , Action cb )
	{
		// Each call creates a new GameObject carrying a Timer set with sec and cb.
		GameObject obj = new GameObject();
		Timer timer = obj.AddComponent<Timer>();
		timer.Set( sec , cb );
	}
}
