/*
 * Title-scene behaviour: on start it fades in unless a fade is already running, plays the title
 * music and logs a one-screen analytics session; a mouse or touch release then fades out and loads
 * either the first stage or the stage-select scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Top : MonoBehaviour {

	void Awake()
	{
	}
	void Start () {
		// フェードインを実行
		if( !Singleton<FadeManager>.Instance.IsFade() ){
			Singleton<FadeManager>.Instance.BlackIn(
				0.5F,
				()=>{
				}
			);
		}

		// シーンのBGMを再生
		Singleton<SoundManager>.Instance.PlayBgm(SoundManager.Bgm.Top,0.5F);

//サーバーへのセッション数のリセットのお知らせ
		if( GoogleAnalyticsV4.instance != null ){
			GoogleAnalyticsV4.instance.StartSession();
			GoogleAnalyticsV4.instance.LogScreen("Top");
			GoogleAnalyticsV4.instance.StopSession();
		}
	}

	void Update () {
		if( Input.GetMouseButtonUp(0) ){
			OnStart();
		}
	}

	public void OnStart()
	{
		if( !Singleton<FadeManager>.Instance.IsTransition ){// フェード演出中 or 画面遷移中はスルー
			return;
		}

		Singleton<FadeManager>.Instance.BlackOut(
			0.5F,
			()=>{
				// While stage slot 1 is not yet cleared, the player goes straight into stage 1;
				// otherwise they go to stage selection.
				if( !Singleton<SaveManager>.Instance.Stage[1].IsClear ){
					StageManager.StageNoNext = 1;
					SceneManager.LoadScene("game");
				}else{
					SceneManager.LoadScene("select");
				}
			}
		);
		Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Start);
	}

	public void OnOpenAllStage()
	{
		// Indices run from 1 to MAX_STAGE inclusive, so Stage must hold at least MAX_STAGE + 1
		// slots.
		for( int i = 1 ; i <= Define.MAX_STAGE ; ++i ){
			Singleton<SaveManager>.Instance.Stage[i].IsReleased = true;
		}
		Singleton<SaveManager>.Instance.Save();
	}

	public void OnOpenReview()
	{
		Plugins.ShowReviewAndPlusOne( Define.TEXT_REVIEW , Define.TEXT_REVIEW_YES , Define.TEXT_REVIEW_NO );
	}
}
