/*
 * Screenshot popup that captures the screen when opened. It hides the ad banners, waits for the
 * end of the frame and reads the frame into a texture. It then writes a PNG to
 * Define.PATH_FILE_SCREENSHOT, shows the texture as a sprite, opens the popup and restores the
 * banners. The share buttons point the Share component at that file, and closing destroys the
 * sprite and its texture.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public class ScreenShot : PopupBase
{
	//-------------------------------------------------------------------------------------------
	//	Private Member Variable
	//-------------------------------------------------------------------------------------------
	private Share _Share;

	//-------------------------------------------------------------------------------------------
	//	Public Member Variable
	//-------------------------------------------------------------------------------------------
	public Image SS;

	//---------------------------------------------
	//	初期化
	//---------------------------------------------
	private void Start()
	{
		// The Share component must be on the same GameObject, because every share handler uses it.
		_Share = GetComponent<Share>();
	}

	//---------------------------------------------
	//	更新
	//---------------------------------------------
	private void Update()
	{
	}

	//---------------------------------------------
	//	ツイッターへ
	//---------------------------------------------
	public void OnTwitter()
	{
		string comment = string.Format( Define.SHARE_TWITTER_COMMENT, string.Format( Define.SHARE_MESSAGE_SS, StageManager.Instance.StageNo ) );

		_Share.Path = Define.PATH_FILE_SCREENSHOT;
		_Share.Twitter( comment );
	}

	//---------------------------------------------
	//	ラインへ
	//---------------------------------------------
	public void OnLine()
	{
		_Share.Path = Define.PATH_FILE_SCREENSHOT;
		_Share.Line();
	}

	//---------------------------------------------
	//	インスタグラムへ
	//---------------------------------------------
	public void OnInstagram()
	{
		_Share.Path = Define.PATH_FILE_SCREENSHOT;
		_Share.Instagram();
	}

	//---------------------------------------------
	//	画像保存
	//---------------------------------------------
	public void OnSave()
	{
		Plugins.SaveImage( Define.PATH_FILE_SCREENSHOT );
	}

	//---------------------------------------------
	//	ポップアップ 開始
	//---------------------------------------------
	public override void OnOpen()
	{
		// The popup is opened later by base.OnOpen inside the coroutine, after the capture, so the
		// popup itself is not in the picture.
		StartCoroutine( StartScreenShot() );
		SoundManager.Instance.PlaySe( SoundManager.Se.Decide );
	}

	//---------------------------------------------
	//	スクリーンショット開始
	//---------------------------------------------
	public IEnumerator StartScreenShot()
	{
		AdBanner.Hide();
		AdHalfBanner.Hide();

		// ReadPixels reads what has been rendered, so the capture waits for the end of the frame
		// that follows the banner hide calls.
		yield return new WaitForEndOfFrame();

		Texture2D tex = new Texture2D(
			Screen.width,
			Screen.height,
			TextureFormat.RGB24, false);

		tex.ReadPixels(
			new Rect(0, 0, Screen.width, Screen.height),
			0, 0);

		tex.Apply();

		File.WriteAllBytes(
			Define.PATH_FILE_SCREENSHOT,
			tex.EncodeToPNG());

		// The sprite covers the whole texture with a centred pivot.
		Sprite s = Sprite.Create(
			tex,
			new Rect(
				0f, 0f,
				Screen.width,
				Screen.height),
			new Vector2(0.5f, 0.5f));

		SS.sprite = s;

		base.OnOpen();

		AdBanner.Show();
		AdHalfBanner.Show();
	}

	//---------------------------------------------
	//	閉じる
	//---------------------------------------------
	public override void OnClose()
	{
		base.OnClose();
		// Each open creates a screen-sized texture and sprite, and both are destroyed here, so
		// reopening does not pile them up.
		Destroy( SS.sprite.texture );
		Destroy( SS.sprite );
		SoundManager.Instance.PlaySe( SoundManager.Se.Cancel );
	}
}
