/*
 * Toggles one button between running the puzzle and going back to editing. OnTap flips _IsStart
 * through EnableStart first, then acts on the new value: starting spawns the box and sets
 * GameManager.IsAction, while stopping resets PanelManager and calls StageManager.Restore so the
 * placed parts return. OnRetry reuses the stop path.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartButton : MonoBehaviour
{
	public GameObject ButtonStart;
	public GameObject ButtonStop;

	// スタート状態
	private bool _IsStart;

	// 再生ボタンで最初に戻ってきた時
	private bool _IsDisableInst;

	// Use this for initialization
	void Start()
	{
		EnableStart(true);
	}

	// Update is called once per frame
	void Update()
	{
	}

	/**
	 * ボタンクリック
	 */
	public void OnTap()
	{
		// EnableStart stores the opposite of its argument, so this flips the flag: false becomes
		// true and the start branch below runs.
		EnableStart(_IsStart);

		// 切り替え
		if(_IsStart) {
			// ボックス生成
			GameObject prefab = Resources.Load<GameObject>(Define.PATH_PREFAB_BOX);
			Instantiate(prefab, Vector3.zero, Quaternion.identity);
			// アクション
			GameManager.Instance.IsAction = true;

			// チュートリアル
			if(TutorialManager.Instance.IsTapButton(TutorialCommand.Button.Start)) TutorialManager.Instance.IsEndAction = true;

			// SE
			SoundManager.Instance.PlaySe(SoundManager.Se.Decide);
		}
		else {
			// ステージの復元
			PanelManager.Instance.Reset();
			StageManager.Instance.Restore();

			// アクション
			GameManager.Instance.IsAction = false;

			// SE
			SoundManager.Instance.PlaySe(SoundManager.Se.Cancel);

			// Set only while OnRetry is running, so a retry returns to editing without showing the
			// interstitial.
			if(!_IsDisableInst) AdInterstitial.Show(AdInterstitial.Type.Admob);
		}
	}

	/**
	 * スタート状態設定
	 * @param enable trueで開始状態
	 */
	private void EnableStart(bool enable)
	{
		_IsStart = !enable;
		// Exactly one of the two buttons is visible at any time.
		ButtonStart.SetActive(!_IsStart);
		ButtonStop.SetActive(_IsStart);

		// チュートリアル中なら
		if(TutorialManager.Instance.IsTutorial) ButtonStop.GetComponent<Button>().interactable = false;
	}

	/**
	 * リトライボタンクリック
	 */
	public void OnRetry()
	{
		if(_IsStart) {
			_IsDisableInst = true;
			// OnTap is entered with _IsStart true, so it takes the stop branch.
			OnTap();
			_IsDisableInst = false;
		}
	}
}
