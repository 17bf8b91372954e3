/*
 * Serializable integer grid coordinate with null-aware value comparison operators and a bounds
 * check against the floor size in Define.
 */
using UnityEngine;
using System;

/// <summary>
/// 位置
/// </summary>
[Serializable]
public class Position
{
	//-------------------------------------------------------------------------------------------
	//	Public Member Variable
	//-------------------------------------------------------------------------------------------
	public int	X;
	public int	Y;

	//---------------------------------------------
	//	コンストラクタ
	//---------------------------------------------
	public Position()
	{
		// The default position is the origin (0,0).
		X = Y = 0;
	}

	//---------------------------------------------
	//	コンストラクタ
	//---------------------------------------------
	public Position( int x, int y )
	{
		X = x;
		Y = y;
	}

	//---------------------------------------------
	//	等しいか
	//---------------------------------------------
	public bool Equal( int x, int y )
	{
		return X == x && Y == y;
	}

	//---------------------------------------------
	//	複製
	//---------------------------------------------
	public Position Clone()
	{
		// MemberwiseClone is a shallow copy, but with only two int fields the clone is fully
		// independent.
		return ( Position )this.MemberwiseClone();
	}

	//---------------------------------------------
	//	有効な座標か
	//---------------------------------------------
	public bool IsValid()
	{
		// Valid cells run from 0 to FLOOR_X-1 and 0 to FLOOR_Y-1; for example, X equal to FLOOR_X
		// is out of range.
		return ( X >= 0 && X < Define.FLOOR_X ) && ( Y >= 0 && Y < Define.FLOOR_Y );
	}

	public static bool operator ==( Position l, Position r )
	{
		// Casting to object compares references, which avoids calling this operator recursively.
		// Two nulls count as equal, and a single null is unequal to any position.
		if ( ( object )l == null && ( object )r == null ) {
			return true;	//	両方未確定（null同士）
		}
		else if ( ( object )l == null || ( object )r == null ) {
			return false;	//	どちらかは未確立なのでチェックできない
		}
		else {
			return ( l.X == r.X && l.Y == r.Y );	//	座標で比較
		}
	}

	/// <summary>
	/// This is the exact negation of ==, with the same null handling.
	/// </summary>
	public static bool operator !=( Position l, Position r )
	{
		if ( ( object )l == null && ( object )r == null ) {
			return false;	//	両方未確定（null同士）
		}
		else if ( ( object )l == null || ( object )r == null ) {
			return true;	//	どちらかは未確立なのでチェックできない
		}
		else {
			return ( l.X != r.X || l.Y != r.Y );	//	座標で比較
		}
	}
}
