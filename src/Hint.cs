/*
 * Builds the hint image by capturing the solved board. One frame after Start, it renders the
 * camera into a RenderTexture. If the thumbnail folder exists, it saves the current view as that
 * stage's PNG. It then hides its own UI, has StageManager play the solution, zooms the
 * orthographic camera to size 6 at the origin and reads the frame into a texture. After that it
 * restores the camera and UI, resets the stage and panels, shows the image and sets
 * GameManager.IsCreatedHint. That flag unblocks both GameManager's load chain and GimmickTutorial.
 */
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ヒント
/// </summary>
public class Hint : PopupBase {
    /// <summary>
    /// キャプチャ用カメラ
    /// </summary>
    public Camera Camera;

    /// <summary>
    /// ヒント表示画像
    /// </summary>
    public Image Image;



    #region ライフサイクル

    // Use this for initialization
    void Start () {
        StartCoroutine(StartScreenShot());
	}
	
	// Update is called once per frame
	void Update () {
	}
    #endregion

	/// <summary>
	/// 画面キャプチャ
	/// </summary>
	/// <returns></returns>
	public IEnumerator StartScreenShot()
    {
		yield return new WaitForEndOfFrame();
		
		// フレームバッファ作成
		var render = new RenderTexture(Resolution.width, Resolution.height, 24);
		render.enableRandomWrite = false;

		// 描画先に設定
		Camera.targetTexture = render;
		// ReadPixels reads from the active RenderTexture, so this makes the reads below use the
		// camera's output.
		RenderTexture.active = render;

        // The folder is not created here; the thumbnail is skipped unless it already exists.
        if (Directory.Exists(Define.DIC_THUMBNAIL)) {
            // 現在のクリア画面（メニューなし）をサムネイルに書き出す　※ステージ選択表示用
            Camera.Render();
            var tex_thumbnail = new Texture2D(Resolution.width, Resolution.height, TextureFormat.RGB24, false);
            tex_thumbnail.ReadPixels(new Rect(0, 0, Resolution.width, Resolution.height), 0, 0);
            tex_thumbnail.Apply();
            // Stage 7, for example, writes StageThumbnail/Stage7.png, replacing any earlier file.
            File.WriteAllBytes(string.Format(Define.PATH_STAGE_THUMBNAIL, Singleton<StageManager>.Instance.StageNo), tex_thumbnail.EncodeToPNG());
            Destroy(tex_thumbnail);
        }

		yield return new WaitForEndOfFrame();

		// UI無効化
		EnableUI(false);

        // 正解手順を実行して変数にセットする
        Singleton<StageManager>.Instance.CreateHint();

		yield return new WaitForEndOfFrame();

        // カメラ情報を一時退避
        float cam_size = Camera.orthographicSize;
        Vector3 cam_pos = Camera.transform.localPosition;

        // オルソビューをズーム＆視点移動
        Camera.orthographicSize = 6;
        Camera.transform.localPosition = Vector3.zero;

        yield return new WaitForEndOfFrame();

		// 現在のイメージを取得
		RenderTexture.active = render;
		Camera.Render();
		var tex = new Texture2D(Resolution.width, Resolution.height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, Resolution.width, Resolution.height), 0, 0);
		tex.Apply();

        // 戻す
        Camera.targetTexture = null;
        RenderTexture.active = null;
        // Only the RenderTexture is destroyed; tex stays alive because the sprite below is built
        // from it.
        Destroy(render);
        Camera.orthographicSize = cam_size;
        Camera.transform.localPosition = cam_pos;

        // UIを有効化
        EnableUI(true);

        // ステージリセット
        Singleton<StageManager>.Instance.ResetStage();
        // The reset comes after the capture, so the player starts from the initial layout while
        // the popup keeps the solved picture.
        Singleton<PanelManager>.Instance.Reset();

        // ヒントに表示
		Image.sprite = Sprite.Create(tex, new Rect(0, 0, Resolution.width, Resolution.height), new Vector2(0.5f, 0.5f));

        // This must stay last. Setting it earlier would let the game fade in while the board is
        // still solved or the camera is still zoomed.
        Singleton<GameManager>.Instance.IsCreatedHint = true;
	}

    /// <summary>
    /// UI有効化
    /// </summary>
    /// <param name="enable"></param>
    private void EnableUI(bool enable)
    {
        // Only direct children are switched off. Deactivating this object itself would stop the
        // running coroutine.
        for (int i = 0; i < transform.childCount; i++) {
            var child = transform.GetChild(i);
            child.gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// ポップアップを閉じる
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();

        // SE再生
        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
    }
}
