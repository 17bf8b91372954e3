/*
 * Spins the object every frame around its own up axis at a rate set by Speed.
 */
using UnityEngine;

/// <summary>
/// 回転させる
/// </summary>
public class RotateAnimation : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	//	Public Member Variable
	//-------------------------------------------------------------------------------------------
	public float Speed;

	//---------------------------------------------
	//	初期化
	//---------------------------------------------
	private void Start()
	{
	}

	//---------------------------------------------
	//	更新
	//---------------------------------------------
	private void Update()
	{
		// Speed is seconds per full turn: 1/Speed turns per second times 360 times deltaTime. For
		// example, Speed 2 gives 180 degrees per second.
		float sec = 1.0f / Speed;
		transform.rotation *= Quaternion.AngleAxis( ( sec * 360f ) * Time.deltaTime, Vector3.up );
	}
}
