/*
 * Scene-wide UI hub: on start it fetches the failure, clear, loading, tutorial-text and
 * start-button components from the Canvas object. It then routes game events to them, plays their
 * sounds and shows interstitial ads outside the tutorial. It also relays native alert dialogs,
 * holding their callbacks until the plugin replies.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using NendUnityPlugin.AD;

public class UIManager : Singleton<UIManager>{

	// ポップアップしているか
	private bool _IsPopup;
	public bool IsPopup
	{
		get {return _IsPopup;}
		// A write goes to _ReqPopup and reaches the getter only on the next Update, so a read in
		// the same frame still sees the old state.
		set {_ReqPopup=value;}
	}
	private bool _ReqPopup;

	public bool IsButtonControl
	{
		get;
		set;
	}

	// 失敗演出・成功演出
	private Failed _Failed;
	private Clear _Clear;
	private Loading _Loading;
	private TutorialText _TutorialText;
	private StartButton _StartButton;

	public TutorialText TutorialText
	{
		get{return _TutorialText;}
	}

	public bool IsShowAlert
	{
		get;
		private set;
	}

	// Use this for initialization
	void Start () {
		// ポップアップしているか
		_IsPopup = false;
		_ReqPopup = false;

		IsButtonControl = false;

		// 失敗演出・成功演出
		GameObject canvas = GameObject.Find("Canvas");
		_Failed = canvas.GetComponent<Failed>();
		_Clear = canvas.GetComponent<Clear>();
		_Loading = canvas.GetComponent<Loading>();
		_TutorialText = canvas.GetComponent<TutorialText>();
		_StartButton = canvas.GetComponent<StartButton>();
	}
	
	// Update is called once per frame
	void Update () {
		// ポップアップ状態変更
		if( _IsPopup != _ReqPopup ){
			_IsPopup = _ReqPopup;
		}

		if( Input.GetMouseButtonUp(0) )
		{
			IsButtonControl = false;
		}
	}

	public void OnFailed()
	{
		// チュートリアル中は専用のフラグセット
		if( Singleton<TutorialManager>.Instance.IsTutorial ){
			// During the tutorial a failure completes TutorialManager's waiting step instead of
			// opening the failure screen.
			Singleton<TutorialManager>.Instance.IsEndAction = true;
		}else{
			// 操作できないように
			_Failed.OnOpen();
		}

		// 失敗SEを再生
		Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Failed);

		// 広告
		if (!Singleton<TutorialManager>.Instance.IsTutorial && NendAdInterstitial.Instance != null)
        {
			AdInterstitial.Show(AdInterstitial.Type.Admob);
		}
	}

	public void OnClear()
	{
		// 操作できないように
		_Clear.OnOpen();

		// クリアSEを再生
		Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Clear);

		// 広告
		if (!Singleton<TutorialManager>.Instance.IsTutorial && 
			NendAdInterstitial.Instance != null && !IsShowAlert )
        {
			// The ad waits 0.9 s; IsShowAlert is checked only when OnClear runs, not when the
			// timer fires.
			Utility.SetTimer( 0.9F , ()=>{
				AdInterstitial.Show(AdInterstitial.Type.Default);
			});
		}
	}

	// ゲームスタート
	public void OnLoading()
	{
		_Loading.OnStart();
	}

	public void ShowTutorial()
	{
		_TutorialText.Object.SetActive(true);
	}

	public void TutorialStop()
	{
		_StartButton.OnRetry();
	}
	
	private Action _Decide;
	private Action _Cancel;
	public void ShowAlert( string msg , string decide , string cancel = null , Action cb_decide = null , Action cb_cancel = null )
	{
		IsShowAlert = true;
		_Decide = cb_decide;
		_Cancel = cb_cancel;
		// The plugin replies by sending SendMessageAlert to the object named Manager; a later
		// ShowAlert replaces the stored callbacks.
		Plugins.ShowAlert( null , msg , cancel , decide , "Manager" , "SendMessageAlert" );
	}
	
	private void SendMessageAlert( string id )
	{
		IsShowAlert = false;
		// "0" runs the decide callback and "1" runs the cancel one; any other id only clears
		// IsShowAlert.
		switch( id ){
		case "0":
			if( _Decide != null ) _Decide();
			break;
		case "1":
			if( _Cancel != null ) _Cancel();
			break;
		}
	}
}
