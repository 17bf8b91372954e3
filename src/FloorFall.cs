using System;
using UnityEngine;

/// <summary>
/// Floor tile that starts sinking once the cube has passed over it.
/// </summary>
public class FloorFall : MonoBehaviour {
    /// <summary>
    /// 落下速度
    /// </summary>
    private static readonly float _SpeedFloorFall = -3.0f;

    /// <summary>
    /// 自身の座標
    /// </summary>
    public Position Pos { get; set; }



    /// <summary>
    /// Starts as a no-op so the tile stays still until SendMessageFall is called.
    /// </summary>
    private Action _Update = () => { };

    #region ライフサイクル

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        _Update();
	}
    #endregion

    /// <summary>
    /// 落下処理
    /// </summary>
    private void UpdateFall()
    {
        transform.Translate(0.0f, _SpeedFloorFall * Time.deltaTime, 0.0f);

        // Below -10 the tile is out of view, so it is deactivated and its update goes back to a
        // no-op.
        if (transform.position.y < -10.0f) {
            gameObject.SetActive(false);
            _Update = () => { };
        }
    }

    /// <summary>
    /// キューブ衝突したら実行
    /// </summary>
	private void SendMessageFall()
    {
		// Private, so it is meant to be reached by name through Unity's SendMessage.
		_Update = UpdateFall;
	}
}
