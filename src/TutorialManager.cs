/*
 * Runs the stage-1 tutorial as a polled state machine: each step from TutorialCommand performs its
 * effect and stores a completion predicate in _Result, which Update checks every frame before
 * moving to the next step. Game code reports player actions through IsEndAction and asks
 * IsActiveButton and IsTapButton which buttons may respond. Run starts the script; running past
 * its end stops polling and rewinds to step 0.
 */
using System;
using UnityEngine;

public class TutorialManager : Singleton<TutorialManager>{

	/// <summary>
	/// Index of the next step to fetch, not the current one, since ExecCommand post-increments it.
	/// </summary>
	private int _Progress;
	private TutorialCommand.Cmd _Cmd;
	private System.Object _Param;
	private Func<bool> _Result;
	private Action _Update;
	
	private float _Timer;
	/// <summary>
	/// The single button enabled by ButtonOn; None leaves every button inactive during the
	/// tutorial.
	/// </summary>
	private TutorialCommand.Button _Button = TutorialCommand.Button.None;
	private GameObject _TapNavi;

	public bool IsTutorial
	{
		get;
		set;
	}

	/// <summary>
	/// Set true by game code when the awaited action happens; it is cleared at the start of every
	/// step, so a stale completion cannot end the next step.
	/// </summary>
	public bool IsEndAction
	{
		get;
		set;
	}

	public TutorialCommand.Cmd CurrentCmd
	{
		get{return _Cmd;}
	}

	public System.Object CurrentParam
	{
		get{return _Param;}
	}

	void Start(){
		if( Singleton<StageManager>.Instance.StageNo == 1 ){
			IsTutorial = true;
		}else{
			IsTutorial = false;
		}
	}

	void Update () {
		if( _Update != null ){
			_Update();
		}
		// A newly installed predicate is first tested on the next frame, so even an immediate step
		// such as ButtonOn takes one frame.
		if( _Result != null && _Result() ){
			ExecCommand();
		}
	}

	public void Run()
	{
		if( !IsTutorial ) return;

		// UI表示
		Singleton<UIManager>.Instance.ShowTutorial();

		// 実行開始
		StartCoroutine(StartCommand());
	}

	private System.Collections.IEnumerator StartCommand()
	{
		yield return new WaitForEndOfFrame();
		ExecCommand();
	}
	
	//==================================================================
	//コマンドを実行
	//==================================================================
	private void ExecCommand()
	{
		// 次のコマンドを取得
		TutorialCommand.Data data;
		// Fetching past the last step throws; the catch resets progress and clears both delegates,
		// which stops Update from advancing further.
		try{
			data = TutorialCommand.Command(_Progress++);
		}catch{
			// エラー 最後までいったら先頭に戻る
			_Progress = 0;
			_Update = null;
			_Result = null;
			return;
		}

		// コマンドを登録
		_Cmd = data.Command;
		_Param = data.Param;

		_Result = null;
		_Update = null;
		IsEndAction = false;

		// コマンドを実行
		switch( _Cmd )
		{
		case TutorialCommand.Cmd.Text:		//メッセージ表示
			Singleton<UIManager>.Instance.TutorialText.Show( TutorialMessage.Message((int)_Param) );
			_Result = ()=>{
				return Singleton<UIManager>.Instance.TutorialText.IsFinishMessage;
			};
			break;
		case TutorialCommand.Cmd.TextTap:	//メッセージ表示 タップ可能
			// A null parameter keeps the text already on screen and only waits for a tap.
			if( _Param != null ){
				Singleton<UIManager>.Instance.TutorialText.Show( TutorialMessage.Message((int)_Param) , true );
			}
			_Result = ()=>{
				return Singleton<UIManager>.Instance.TutorialText.IsTap;
			};
			break;
		case TutorialCommand.Cmd.TextHide:	//メッセージ非表示
			Singleton<UIManager>.Instance.TutorialText.Hide();
			_Result = ()=>{return true;};
			break;
		case TutorialCommand.Cmd.TapButton:	//ボタンをタップ
			_Result = ()=>{return IsEndAction;};
			break;
		case TutorialCommand.Cmd.StartCube:	//キューブ移動開始
			Singleton<UIManager>.Instance.TutorialText.Hide();
			_Result = ()=>{return true;};
			break;
		case TutorialCommand.Cmd.TapPanel:	//パネルをタップ
			_Result = ()=>{return IsEndAction;};
			break;
		case TutorialCommand.Cmd.Wait:
			_Timer = 0;
			// The timer grows only inside the predicate, so it counts only while this step is
			// current; at 60 fps a 0.5 s wait ends after about 30 frames.
			_Result = ()=>{
				_Timer += Time.deltaTime;
				float sec = (float)_Param;
				if( _Timer >= sec ){
					return true;
				}
				return false;
			};
			break;
		case TutorialCommand.Cmd.ButtonOn:	//ボタンON
			_Button = (TutorialCommand.Button)(int)_Param;
			_Result = ()=>{return true;};
			break;
		case TutorialCommand.Cmd.ButtonOff:
			_Button = TutorialCommand.Button.None;
			_Result = ()=>{return true;};
			break;
		case TutorialCommand.Cmd.TapNaviOn:
			GameObject pref = (GameObject)Resources.Load(Define.PATH_PREFAB_TUTORIAL_NAVI);
			GameObject parent = GameObject.Find( "Canvas/Panel" );
			float[] pos = (float[])_Param;
			float picY = pos[1];
			// Any third element, whatever its value, marks y for aspect correction; with two
			// elements y is used as given.
			if( pos.Length >= 3 )picY = Utility.ScalingHeightAspect(pos[1]);
			_TapNavi = Instantiate(pref , new Vector3( pos[0] , picY , 0 ) , Quaternion.identity ) as GameObject;
			// Passing false makes the given coordinates local to Canvas/Panel rather than world
			// space.
			_TapNavi.transform.SetParent( parent.transform , false );
			_Result = ()=>{return true;};
			break;
		case TutorialCommand.Cmd.TapNaviOff:
			DestroyObject(_TapNavi);
			_Result = ()=>{return true;};
			break;
		case TutorialCommand.Cmd.PutParts:
			Singleton<UIManager>.Instance.TutorialText.Hide();
			_Result = ()=>{return IsEndAction;};
			break;
		case TutorialCommand.Cmd.TapArrow:
			_Result = ()=>{return IsEndAction;};
			break;
		case TutorialCommand.Cmd.DecideParts:
			_Result = ()=>{return IsEndAction;};
			break;
		case TutorialCommand.Cmd.TextTapOnly:
			_Timer = 0;
			Singleton<UIManager>.Instance.TutorialText.IsTap = false;
			Singleton<UIManager>.Instance.TutorialText.SetArrow();
			_Result = ()=>{
				return (Singleton<UIManager>.Instance.TutorialText.IsFinishMessage && Singleton<UIManager>.Instance.TutorialText.IsTap);
			};
			break;
		case TutorialCommand.Cmd.ActClosePanel:
			_Result = ()=>{return true;};
			break;
		case TutorialCommand.Cmd.WaitClear:
			_Result = ()=>{
				return IsEndAction;
			};
			break;
		case TutorialCommand.Cmd.WaitFailed:
			_Timer = 0;
			// The delay counts only after the failure is reported: with 0.2 the step ends 0.2 s
			// after IsEndAction turns true.
			_Result = ()=>{
				if( IsEndAction ){
					_Timer += Time.deltaTime;
					float sec = (float)_Param;
					if( _Timer >= sec ){
						return true;
					}
				}
				return false;
			};
			break;
		case TutorialCommand.Cmd.FontSize:
			Singleton<UIManager>.Instance.TutorialText.SetFontSize((int)_Param);
			_Result = ()=>{return true;};
			break;
		case TutorialCommand.Cmd.Reset:
			Singleton<UIManager>.Instance.TutorialStop();
			_Result = ()=>{return true;};
			break;
		}
	}

	//チュートリアル中にボタンを押したか
	//ボタンが無効なら非アクティブ判定にする
	public bool IsActiveButton( TutorialCommand.Button button )
	{
		if( !IsTutorial ) return true;

		if( _Button == button ) return true;

		return false;
	}

	//チュートリアル中にボタンを押したか
	public bool IsTapButton( TutorialCommand.Button button )
	{
		if( !IsTutorial ) return false;

		// Returns true only while a TapButton step is waiting and its parameter is this button.
		if( CurrentCmd != TutorialCommand.Cmd.TapButton ) return false;
		if( (TutorialCommand.Button)CurrentParam != button ) return false;
		
		return true;
	}
}
