/*
 * Runs the hint popup, which gives a hint either after a rewarded video or after the player shares
 * the stage. Start registers this object with the ad manager and starts loading the video. OnWatch
 * shows the video if it is loaded; otherwise it reloads and waits up to three seconds in a
 * coroutine that CB_Load can stop. The share handlers set the stage thumbnail path, call Share,
 * and then RunShare marks the stage's hint as used and saves. The CB_ methods react to the video's
 * lifecycle by pausing and resuming music, opening the hint and closing the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using IgaworksUnityAOS;

/**
 * @brief 動画視聴ポップアップ制御
 */
public class HintVideo : PopupBase
{
	public GameObject ButtonShare;
	public Text TextMessage;
	public Button ButtonVideo;

	Hint _Hint;
	Share _Share;
	bool _IsLoadWait;
	IEnumerator _WaitLoad;

	//---

	void Start()
	{
		_Hint = GetComponent<Hint>();
		_Share = GetComponent<Share>();

		// OnDestroy clears this same reference, so the manager does not keep pointing at a
		// destroyed popup.
		Singleton<AdstirManager>.Instance.Obj = gameObject;
		Singleton<AdstirManager>.Instance.Load();
	}
	void Update()
	{
	}
	public void OnDestroy()
	{
		// The Unity object check lets teardown proceed when the manager is already gone.
		if (Singleton<AdstirManager>.Instance) {
			Singleton<AdstirManager>.Instance.Obj = null;
		}
	}

	public override void OnOpen()
	{
		base.OnOpen();

		// It is re-enabled on every open because OnWatch disables it to block a second tap while
		// the video is pending.
		ButtonVideo.interactable = true;

		// Once RunShare has set IsHint for this stage, every share button is disabled and only the
		// video path is left.
		if (Singleton<SaveManager>.Instance.Stage[Singleton<StageManager>.Instance.StageNo].IsHint) {
			TextMessage.text = Define.HINT_MESSAGE;

			for (int i=0; i < ButtonShare.transform.childCount; ++i) {
				ButtonShare.transform.GetChild(i).GetComponent<Button>().interactable = false;
			}
		} else {
			TextMessage.text = Define.HINT_MESSAGE_SHARE;
		}

		AdRectangleADG.Show( AdRectangleADG.AdType.Movie );
		Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
	}

	public override void OnClose()
	{
		base.OnClose();

		AdRectangleADG.Hide();
		Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
	}

	public void OnWatch()
	{
		UI.SetActive(false);
		AdRectangleADG.Hide();
		ButtonVideo.interactable = false;

		if (Singleton<AdstirManager>.Instance.IsLoad) {
			Singleton<AdstirManager>.Instance.Show();
		} else {
			//再読み込み
			Singleton<AdstirManager>.Instance.Load();
			_IsLoadWait = true;
			// The enumerator is kept so that CB_Load can stop this exact coroutine instance.
			_WaitLoad = WaitLoadVideo();
			StartCoroutine(_WaitLoad);
		}
		Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);

		if (GoogleAnalyticsV4.instance != null) {
			GoogleAnalyticsV4.instance.LogEvent("Hint", string.Format("Stage{0}", Singleton<StageManager>.Instance.StageNo), "Video", 0);
		}
	}

	public void OnTwitter()
	{
		string message = string.Format( Define.SHARE_TWITTER_COMMENT, string.Format( Define.SHARE_MESSAGE_HINT, Singleton<StageManager>.Instance.StageNo ));
		SetThumbnailPath();
		_Share.Twitter(message);
		RunShare();

		if (GoogleAnalyticsV4.instance != null) {
			GoogleAnalyticsV4.instance.LogEvent("Hint", string.Format("Stage{0}", Singleton<StageManager>.Instance.StageNo), "Twitter", 0);
		}
	}

	public void OnLine()
	{
		SetThumbnailPath();
		_Share.Line();
		RunShare();

		if (GoogleAnalyticsV4.instance != null) {
			GoogleAnalyticsV4.instance.LogEvent("Hint", string.Format("Stage{0}", Singleton<StageManager>.Instance.StageNo), "Line", 0);
		}
	}
	public void OnInstagram()
	{
		SetThumbnailPath();
		_Share.Instagram();
		RunShare();

		if (GoogleAnalyticsV4.instance != null) {
			GoogleAnalyticsV4.instance.LogEvent("Hint", string.Format("Stage{0}", Singleton<StageManager>.Instance.StageNo), "Instagram", 0);
		}
	}

	void SetThumbnailPath()
	{
		_Share.Path = string.Format(Define.PATH_STAGE_THUMBNAIL,
		                          Singleton<StageManager>.Instance.StageNo);
	}
	void RunShare()
	{
		UI.SetActive(false);
		_Hint.OnOpen();
		AdRectangleADG.Hide();
		
		// Persisting the flag makes the next OnOpen disable sharing for this stage.
		Singleton<SaveManager>.Instance.Stage[Singleton<StageManager>.Instance.StageNo].IsHint = true;
		Singleton<SaveManager>.Instance.Save();
	}

	IEnumerator WaitLoadVideo()
	{
		// The timer adds frame time, so at the 30 fps target set in Init about 90 frames pass
		// before the 3 s limit.
		float timer = 0;
		while (_IsLoadWait) {
			yield return new WaitForEndOfFrame();

			timer += Time.deltaTime;
			if (timer >= 3.0f) {
				/// 読み込み失敗とみなす
				break;
			}
		}

		// This is reached on timeout, or one frame after CB_FailToLoad clears _IsLoadWait, so a
		// failed load still opens the hint.
		_Hint.OnOpen();
	}

	//スタート時に呼ばれる
	void CB_Start()
	{
		Singleton<SoundManager>.Instance.PauseBgm();
	}
	//ロード終了時に呼ばれる
	void CB_Load()
	{
		if (_IsLoadWait) {
			_IsLoadWait = false;
			// The running wait is stopped, so the hint opens only when the video completes.
			StopCoroutine(_WaitLoad);
			Singleton<AdstirManager>.Instance.Show();
		}
	}
	//ロード失敗
	void CB_FailToLoad()
	{
		if (_IsLoadWait) {
			_IsLoadWait = false;
		}
	}
	//再生完了した時に呼ばれる
	void CB_Complete()
	{
		_Hint.OnOpen();
	}
	//未再生で広告を閉じたときに呼ばれる
	void CB_Cancel()
	{
		OnClose();
	}
	//広告を閉じたときに呼ばれる(動画再生・キャンセル両方)
	void CB_Close()
	{
		// After a completed video CB_Complete has already opened the hint, so the popup is closed
		// here only when the hint UI is still inactive.
		if (!_Hint.UI.activeSelf) {
			OnClose();
		}

		Singleton<SoundManager>.Instance.ResumeBgm();
	}
}
