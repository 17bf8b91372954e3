/*
 * Switches sound on or off: it flips Config.IsSound, saves at once, shows the matching button and
 * sets BgmConfigVolume to 1 or 0.
 */
using UnityEngine;

/// <summary>
/// 設定
/// </summary>
public class Setting : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	//	Public Member Variable
	//-------------------------------------------------------------------------------------------
	public GameObject SoundOn;
	public GameObject SoundOff;

	//---------------------------------------------
	//	初期化
	//---------------------------------------------
	private void Start()
	{
		SetSoundButton();
	}

	//---------------------------------------------
	//	更新
	//---------------------------------------------
	private void Update()
	{
	}

	//---------------------------------------------
	//	サウンドのタッチ
	//---------------------------------------------
	public void OnTouchSound()
	{
		// Sounding before the toggle only when audible, and after it only when audible, makes
		// exactly one click play whether sound is being turned off or on, as long as the volume
		// matched the setting.
		if ( SoundManager.Instance.BgmConfigVolume > 0.0f ) {
			SoundManager.Instance.PlaySe( SoundManager.Se.Decide );
		}

		SaveManager.Instance.Config.IsSound = !SaveManager.Instance.Config.IsSound;
		SaveManager.Instance.Save();
		SetSoundButton();

		SoundManager.Instance.BgmConfigVolume = SaveManager.Instance.Config.IsSound ? 1.0f : 0.0f;

		if ( SoundManager.Instance.BgmConfigVolume > 0.0f ) {
			SoundManager.Instance.PlaySe( SoundManager.Se.Decide );
		}
	}

	//---------------------------------------------
	//	サウンドボタン設定
	//---------------------------------------------
	private void SetSoundButton()
	{
		// Exactly one of the two button objects is active at a time.
		if ( SaveManager.Instance.Config.IsSound ) {
			SoundOn.SetActive( true );
			SoundOff.SetActive( false );
		}
		else {
			SoundOn.SetActive( false );
			SoundOff.SetActive( true );
		}
	}
}
