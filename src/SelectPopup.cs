/*
 * Confirmation popup for the stage chosen on the select screen. It shows a message with
 * StageManager.StageNoNext and a rectangle ad, and on Yes it fades to black and loads the "game"
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class SelectPopup : PopupBase
{
	//-------------------------------------------------------------------------------------------
	//	Public Member Variable
	//-------------------------------------------------------------------------------------------
	public Text TextMessage;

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
	}

	//---------------------------------------------
	//	ポップアップ開始
	//---------------------------------------------
	public override void OnOpen()
	{
		// StageNoNext is set by SelectScene.OnTouchStage before this runs, and the text is filled
		// before the popup becomes visible.
		TextMessage.text = string.Format( Define.STAGE_SELECT_CONFIRM, StageManager.StageNoNext );
		base.OnOpen();
		AdRectangleADG.Show( AdRectangleADG.AdType.Common );

		SoundManager.Instance.PlaySe( SoundManager.Se.Decide );
	}

	//---------------------------------------------
	//	閉じる
	//---------------------------------------------
	public override void OnClose()
	{
		base.OnClose();
		AdRectangleADG.Hide();
		SoundManager.Instance.PlaySe( SoundManager.Se.Cancel );
	}

	//---------------------------------------------
	//	YES
	//---------------------------------------------
	public void OnYes()
	{
		// This returns without doing anything unless FadeManager reports IsTransition.
		if ( !FadeManager.Instance.IsTransition ) {
			return;
		}

		AdBanner.Hide();
		AdRectangleADG.Hide();

		// The scene load waits until the 0.2-second blackout finishes, and the ads are hidden
		// before it starts.
		FadeManager.Instance.BlackOut( 0.2f, () => {
			SceneManager.LoadScene( "game" );
		} );

		SoundManager.Instance.PlaySe( SoundManager.Se.Decide );
	}
}
