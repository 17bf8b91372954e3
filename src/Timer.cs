using UnityEngine;

/// <summary>
/// A one-shot timer: Set must be called before the first Update, or the callback is null when the
/// time runs out.
/// </summary>
public class Timer : MonoBehaviour
{
	private float _Timer;
	private System.Action _Callback;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		_Timer -= Time.deltaTime;
		// Fires once, then destroys its own GameObject, so anything else on that object goes too.
		if(_Timer <= 0.0f) {
			_Callback();
			Destroy(this.gameObject);
		}
	}

	/**
	 * タイマー設定
	 * @param sec 秒数
	 * @param cb コールバック
	 */
	public void Set(float sec, System.Action cb)
	{
		_Timer		= sec;
		_Callback	= cb;
	}
}
