/*
 * Jitters the camera around a saved position for a short time, then puts it back. Shake saves the
 * position, sets the jitter box and the timer, and swaps the per-frame delegate to UpdateShake.
 * UpdateShake moves the camera randomly until the timer drops below zero, then restores the
 * position, swaps the delegate back and runs the callback.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	private float _LifeTime;
	private Vector3 _SavePosition;
	
	private float _LowRangeX;
	private float _MaxRangeX;
	private float _LowRangeY;
	private float _MaxRangeY;
	
	private static readonly float _Range = 0.1f;
	
	private float _ShakeTime;
	
	private System.Action _Update;
	private System.Action _Callback;
	
	void Start()
	{
		_LifeTime = 0.0f;
		
		_ShakeTime = 0.1f;

		_Update = Utility.Nothing;
	}
	
	void Update()
	{
		_Update();
		
		if (Input.GetKeyDown("space"))
		{
			Shake();
		}
	}
	
	private void UpdateShake()
	{
		// The delegate and timer are reset before the callback, so a callback that calls Shake
		// starts a fresh shake and saves a fresh position.
		if (_LifeTime < 0.0f)
		{
			transform.position = _SavePosition;
			
			_LifeTime = 0.0f;

			_Update = Utility.Nothing;

			if (_Callback != null)
			{
				_Callback();
			}
		}
		else if (_LifeTime > 0.0f)
		{
			_LifeTime -= Time.deltaTime;
			
			float x = Random.Range(_LowRangeX, _MaxRangeX);
			float y = Random.Range(_LowRangeY, _MaxRangeY);
			
			transform.position = new Vector3(x, y, transform.position.z);
		}
	}
	
	public void Shake(float time = 0.1f, System.Action cb = null)
	{
		_Update = UpdateShake;

		// A shake started during another shake keeps the position saved by the first one, so the
		// camera still returns there at the end.
		if (_LifeTime == 0.0f) {
			_SavePosition = transform.position;
		}
		
		// The box spans 0.1 on each side of the saved position; z is left unchanged.
		_LowRangeY = _SavePosition.y - _Range;
		_MaxRangeY = _SavePosition.y + _Range;
		
		_LowRangeX = _SavePosition.x - _Range;
		_MaxRangeX = _SavePosition.x + _Range;
		
		_LifeTime = _ShakeTime;

		_Callback = cb;
	}
}
