/*
 * Shows an animated explanation popup on stages listed in Define.GimmickTutorialStageNo. On any
 * other stage nothing loads, and the popup never opens. Start finds the stage's index, which
 * chooses both the text and the frame folder. It loads the frames and starts WaitOpen, which opens
 * the popup only once GameManager reports that the hint image exists. Update then flips the frames
 * in a loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GimmickTutorial : PopupBase {
    /// <summary>
    /// 解説画像
    /// </summary>
    public Image ImageAnim;

    /// <summary>
    /// 解説テキスト
    /// </summary>
    public Text TextGimmick;


    
    private int _Index;

    private float _Timer;

    private readonly float _Interval = 0.2f;

    private List<Sprite> _Image = new List<Sprite>();

    #region ライフサイクル

    // Use this for initialization
    void Start () {
        _Index = 0;
        _Timer = 0.0f;

        // Three lists line up by index: the stage list, the text list and the GimmickTutorial
        // enum. For example, stage 7 gives index 2, so its text is the third entry and the folder
        // is "Warp".
        for (int i = 0; i < Define.GimmickTutorialStageNo.Length; ++i) {
            if (Define.GimmickTutorialStageNo[i] == Singleton<StageManager>.Instance.StageNo) {
                TextGimmick.text = Define.GimmickTutorialText[i];

                // ポップアップオープン
                StartCoroutine(WaitOpen());

                // 指定のディレクトリからアニメ画像を探して挿入
                string dir = ((Define.GimmickTutorial)i).ToString();
                // Frames must be numbered from 0 with no gaps. Loading stops at the first missing
                // number and never goes past 49.
                for (int idx = 0; idx < 50; ++idx) {
                    // リソースからテクスチャを取得
                    var t = Resources.Load<Texture2D>(string.Format(Define.PATH_GIMMICK_TUTORIAL, dir, idx));
                    if (t == null) {
                        break;
                    }

                    // Sprite化して挿入
                    Sprite sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
                    _Image.Add(sprite);

                    if (idx == 0) {
                        // 先頭の画像は即設定
                        ImageAnim.sprite = sprite;
                    }
                }
                break;
            }
        }
    }
    
    // Update is called once per frame
    void Update () {
        // With no frames loaded, or after OnClose clears the list, nothing animates.
        if (_Image.Count > 0) {
            _Timer += Time.deltaTime;

            // 画像を交換
            if (_Timer >= _Interval) {
                _Timer = 0.0f;
                _Index++;
                if (_Index >= _Image.Count) {
                    _Index = 0;
                }
                // The last frame is held longer. The timer restarts at -0.6, so the loop waits 0.8
                // s before wrapping to frame 0 instead of 0.2 s.
                if (_Index == _Image.Count - 1) {
                    _Timer = -_Interval * 3;
                }

                ImageAnim.sprite = _Image[_Index];
            }
        }
	}

    /// <summary>
    /// 破棄
    /// </summary>
    public void OnDestroy()
    {
        // Stops WaitOpen if the popup is destroyed while it is still polling.
        StopAllCoroutines();
    }

    /// <summary>
    /// ポップアップを閉じる
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();

        _Image.Clear();

        // SE再生
        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
    }
    #endregion

    /// <summary>
    /// ポップアップ表示待ち
    /// </summary>
    private IEnumerator WaitOpen()
    {
        // ゲーム画面生成待ち
        while (!Singleton<GameManager>.Instance.IsCreatedHint) {
            // This polls once per frame until Hint sets the flag.
            yield return new WaitForEndOfFrame();
        }

        // ポップアップ開く
        OnOpen();
    }
}
