/*
 * Sharing helper. Path names the image file to share and defaults to the screenshot path. Twitter
 * sends an Android SEND intent with text to the Twitter app, while Line and Instagram pass Path to
 * Plugins. Instagram with no Path first copies share.png from StreamingAssets to
 * persistentDataPath, and every share logs analytics first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

/// <summary>
/// シェア
/// </summary>
public class Share : MonoBehaviour
{
	//	Public Member Function
	//-------------------------------------------------------------------------------------------
	public string Path
	{
		get; set;
	}

	//---------------------------------------------
	//	初期化
	//---------------------------------------------
	private void Start()
	{
		// ScreenShot also assigns this path before each share, so this default matters only to
		// other callers.
		Path = Define.PATH_FILE_SCREENSHOT;
	}

	//---------------------------------------------
	//	更新
	//---------------------------------------------
	private void Update()
	{
	}

	//---------------------------------------------
	//	破棄
	//---------------------------------------------
	public void OnDestroy()
	{
	}

	//---------------------------------------------
	//	開く
	//---------------------------------------------
	public void OpenMenu()
	{
		if ( !FadeManager.Instance.IsTransition ) {
			return;
		}

	}

	//---------------------------------------------
	//	閉じる
	//---------------------------------------------
	public void CloseMenu()
	{
	}

	//---------------------------------------------
	//	ツイッターへ
	//---------------------------------------------
	public void Twitter( string comment = "" )
	{
		SendAnalytics( "Twitter" );

		// An empty comment falls back to the default Twitter text.
		if ( comment.Length == 0 ) {
			comment = Define.SHARE_TWITTER_COMMENT;
		}

		// Any failure in the Java calls is caught and ignored, and CloseMenu still runs.
		try {
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") ;
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity") ;

			AndroidJavaObject intent = new AndroidJavaObject( "android.content.Intent" ) ;
			// setPackage restricts the SEND intent to the Twitter app instead of offering a
			// chooser.
			intent.Call<AndroidJavaObject>( "setPackage", "com.twitter.android" ) ;
			intent.Call<AndroidJavaObject>( "setAction", "android.intent.action.SEND" ) ;
			intent.Call<AndroidJavaObject>( "putExtra", "android.intent.extra.TEXT", comment ) ;
			intent.Call<AndroidJavaObject>( "setType", "text/plain" ) ;
			activity.Call("startActivity", intent);

			intent.Dispose();
			activity.Dispose();
		}
		catch ( System.Exception ) {
		}

		CloseMenu();
	}

	//---------------------------------------------
	//	ラインへ
	//---------------------------------------------
	public void Line()
	{
		SendAnalytics( "Line" );
		Plugins.ShareLine( Define.SHARE_LINE_COMMENT, Path );
		CloseMenu();
	}

	//---------------------------------------------
	//	インスタグラムへ
	//---------------------------------------------
	public void Instagram()
	{
		SendAnalytics( "Instagram" );

		// With no path, the share waits for the coroutine to create the file; otherwise it shares
		// right away.
		if ( Path == null || Path.Length <= 0 ) {
			StartCoroutine( CreateIconFile() );
		}
		else {
			Plugins.ShareInstagram( Define.SHARE_INSTAGRAM_COMMENT, Path );
			CloseMenu();
		}
	}

	//---------------------------------------------
	//	インスタグラムへ
	//---------------------------------------------
	private IEnumerator CreateIconFile()
	{
		string org = Application.streamingAssetsPath + "/share.png";
		// WWW is used to read the file because StreamingAssets on Android lives inside the APK,
		// where File APIs cannot reach.
		WWW www = new WWW( org );
		yield return www;

		// Path is reassigned, so later Instagram shares reuse the copied file directly.
		Path = Application.persistentDataPath + "/share.png";
		File.WriteAllBytes( Path, www.bytes );

		// The coroutine polls once per frame until the file exists before handing it to the
		// plugin.
		while ( !File.Exists( Path ) ) {
			yield return new WaitForEndOfFrame();
		}

		Plugins.ShareInstagram( Define.SHARE_INSTAGRAM_COMMENT, Path );
		yield return new WaitForEndOfFrame();
		CloseMenu();
	}

	//---------------------------------------------
	//	アナリティクス送信
	//---------------------------------------------
	private void SendAnalytics( string share )
	{
		// Events are logged only when a GoogleAnalyticsV4 instance exists.
		if ( GoogleAnalyticsV4.instance != null ) {
			GoogleAnalyticsV4.instance.LogSocial( share, "open", string.Empty );
			GoogleAnalyticsV4.instance.LogEvent( "Share", share, string.Empty, 0 );
		}
	}
}
