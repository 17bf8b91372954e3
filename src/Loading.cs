/*
 * Drives the loading screen shown before a stage. OnStart either goes straight to OnPlay, for the
 * first tutorial play of stage 1, or fades in the UI and swaps UpdateLoading into the per-frame
 * delegate. UpdateLoading fills the bar over five seconds and then enables Play. OnPlay clears the
 * delegate, flags the game as loaded and fades out.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * @brief ロード画面
 */
public class Loading : MonoBehaviour
{
	public GameObject UI;
	public Slider Bar;
	public Button Play;
	public Text _Tips;
	static readonly float _LoadingSec = 5.0f;

	System.Action _Update;
	float _Timer;
	bool _IsShowAd;

	//---

	void Start()
	{
		_Update = Utility.Nothing;
		Play.interactable = false;
		_IsShowAd = false;


		/// ランダムでTipsメッセージ表示
		_Tips.text = Define.TIPS[ Random.Range( 0, Define.TIPS.Length ) ];
	}
	void Update()
	{
		_Update();
	}

	/**
	 * @brief 開始操作
	 */
	public void OnStart()
	{
		if (Singleton<StageManager>.Instance.StageNo == 1 && !Singleton<SaveManager>.Instance.Stage[1].IsClear) {
			/// チュートリアルを開始するときはロード画面なしで開始
			OnPlay();
		} else {
			_Update = UpdateLoading;
			_Timer = 0;

			Singleton<FadeManager>.Instance.BlackIn( 0, ()=>{
				UI.SetActive(true);
				AdRectangleADG.Show( AdRectangleADG.AdType.Loading );

				if (_IsShowAd)
					AdGame.Show();
			});
		}
	}

	/**
	 * @brief プレイボタン押下処理
	 */
	public void OnPlay()
	{
		_Update = Utility.Nothing;
		Singleton<GameManager>.Instance.IsLoaded = true;

		Singleton<FadeManager>.Instance.BlackOut(0, ()=>{
			UI.SetActive(false);
		});
		AdRectangleADG.Hide();

		if (_IsShowAd)
			AdGame.Hide();

		Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
	}

	/**
	 * @brief プログレスバー更新
	 */
	void UpdateLoading()
	{
		_Timer += Time.deltaTime;
		// The bar is a fraction of the fixed duration; after 2.5 s the value is 0.5, and it
		// reaches 1 at 5 s, when Play unlocks.
		Bar.value = _Timer / _LoadingSec;

		if (_Timer >= _LoadingSec) {
			Play.interactable = true;
			_Update = Utility.Nothing;
		}
	}
}
