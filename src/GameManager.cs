/*
 * Runs the game scene as a chain of per-frame states held in _Update. It waits for Hint to finish
 * capturing the solution image, then for loading, then fades in and times play. Awake clears the
 * flags and blacks the screen at once unless a fade is already running. Start chooses the first
 * state and logs analytics. ReturnStageSelect and NextStage leave the scene through a fade-out
 * that loads another scene. Both are guarded by FadeManager.IsTransition, so input during a fade
 * is ignored.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ゲーム管理
/// </summary>
public class GameManager : Singleton<GameManager> {
    /// <summary>
    /// ヒント画像生成完了
    /// </summary>
    public bool IsCreatedHint { get; set; }

    /// <summary>
    /// ロード完了
    /// </summary>
    public bool IsLoaded { get; set; }

    /// <summary>
    /// ゲーム中フラグ
    /// </summary>
    public bool IsGame { get; set; }

    /// <summary>
    /// アクション中フラグ
    /// </summary>
    public bool IsAction { get; set; }

    /// <summary>
    /// クリアタイム
    /// </summary>
    public int ClearSec { get { return (int)_GameTime; } }



    /// <summary>
    /// 更新関数格納
    /// </summary>
    private Action _Update;

    /// <summary>
    /// ゲーム経過時間
    /// </summary>
    private float _GameTime = 0;

    #region ライフサイクル

    /// <summary>
    /// 初期化
    /// </summary>
    private void Awake() {
        IsGame = false;
        IsCreatedHint = false;
        IsAction = false;
        IsLoaded = false;

        // BlackOut(0) makes the lerp reach full black on the first Update. It also sets
        // IsTransition to false, so exits stay blocked until the BlackIn in UpdateLoading
        // finishes.
        if (!Singleton<FadeManager>.Instance.IsFade()) {
            Singleton<FadeManager>.Instance.BlackOut(0);
        }
    }

    /// <summary>
    /// 最初の更新前
    /// </summary>
	private void Start () {
        // The state is assigned here rather than in Awake; Unity calls Start before the first
        // Update, so _Update is set before Update first runs it.
        _Update = UpdateWaitHint;

        // プレイ開始イベントを送信
        if (GoogleAnalyticsV4.instance != null) {
            GoogleAnalyticsV4.instance.StartSession();
            GoogleAnalyticsV4.instance.LogScreen("Game");
            GoogleAnalyticsV4.instance.LogEvent("Play", string.Format("Stage{0}", Singleton<StageManager>.Instance.StageNo), string.Empty, Singleton<StageManager>.Instance.StageNo);
            GoogleAnalyticsV4.instance.LogEvent("Game", string.Format("Stage{0}", Singleton<StageManager>.Instance.StageNo), "Play", 0);
            GoogleAnalyticsV4.instance.StopSession();
        }
    }
	
    /// <summary>
    /// 毎フレーム更新
    /// </summary>
    private void Update () {
        _Update();
	}
    #endregion

    /// <summary>
    /// ヒント生成待ち
    /// </summary>
    private void UpdateWaitHint()
    {
        // IsCreatedHint is set by Hint.StartScreenShot only after the hint is captured and the
        // stage reset, so loading never starts on the solved board.
        if (IsCreatedHint) {
            _Update = UpdateLoading;
            Singleton<UIManager>.Instance.OnLoading();
        }
    }

    /// <summary>
    /// ロード待ち
    /// </summary>
    private void UpdateLoading()
    {
        if (IsLoaded) {
            // ゲーム画面へ
            _Update = UpdateGame;
            // UpdateGame starts adding time right away, but the callback resets _GameTime when the
            // 0.5 s fade ends. The fade itself is therefore not counted. FadeManager also sets
            // IsTransition to true at that point, which enables the exit buttons.
            Singleton<FadeManager>.Instance.BlackIn(0.5f, () => {
                IsGame = true;
                _GameTime = 0;

                // 広告表示
                AdBanner.Show();
                AdHalfBanner.Show();

                // チュートリアル開始
                Singleton<TutorialManager>.Instance.Run();
            });

            // ゲーム中音楽
            Singleton<SoundManager>.Instance.PlayBgm(SoundManager.Bgm.Game, 0.5f);
        }
    }

    /// <summary>
    /// ゲーム画面
    /// </summary>
    private void UpdateGame()
    {
        // ClearSec truncates this total: 12.9 s of play reports 12.
        _GameTime += Time.deltaTime;
    }

    /// <summary>
    /// ステージ選択へ戻る
    /// </summary>
    public void ReturnStageSelect()
    {
        // After a first tap, BlackOut has already set IsTransition to false, so later taps return
        // here and only one scene load is queued.
        if (!Singleton<FadeManager>.Instance.IsTransition) {
            return;
        }

        // 戻るボタン押したら広告非表示
        AdBanner.Hide();
        AdHalfBanner.Hide();

        Singleton<FadeManager>.Instance.BlackOut(0.5f, () => {
            SceneManager.LoadScene("select");
        });

        // 戻るボタン押したら音楽停止
        Singleton<SoundManager>.Instance.StopBgm(0.5f);

        // SE再生
        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);

        // ゲームクリアしてない時に戻る場合はRetireイベントを送信
        if (!Singleton<SaveManager>.Instance.Stage[Singleton<StageManager>.Instance.StageNo].IsClear) {
            // Logged only for uncleared stages; the save entry is indexed directly by StageNo.
            if (GoogleAnalyticsV4.instance != null) {
                GoogleAnalyticsV4.instance.LogEvent("Retire", string.Format("Stage{0}", Singleton<StageManager>.Instance.StageNo), string.Empty, 1);
                GoogleAnalyticsV4.instance.LogEvent("Game", string.Format("Stage{0}", Singleton<StageManager>.Instance.StageNo), "Retire", 1);
            }
        }
    }

    /// <summary>
    /// クリア画面　次のステージへ
    /// </summary>
    public void NextStage()
    {
        if (!Singleton<FadeManager>.Instance.IsTransition) {
            return;
        }

        // 次へ行くボタン押したら広告非表示
        AdBanner.Hide();
        AdHalfBanner.Hide();

        // 次のステージへ
        StageManager.StageNoNext++;

        // The game scene is reloaded, and its new GameManager runs the whole wait, load and fade
        // chain again.
        Singleton<FadeManager>.Instance.BlackOut(0.5f, () => {
            SceneManager.LoadScene("game");
        });

        // SE再生
        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
    }
}
