using System;
using UnityEngine;

/// <summary>
/// Persistent fader that draws a full-screen black overlay through OnGUI. A duplicate instance
/// destroys itself.
/// </summary>
public class FadeManager : Singleton<FadeManager>
{
    /// <summary>
    /// フェードステータス
    /// </summary>
    public enum Fade {
        None,
        FadeIn,
        FadeOut,
        Max,
    }

    /// <summary>
    /// フェードアウト後に画面遷移可能かどうか
    /// </summary>
    public bool IsTransition {
        get;
        set;
    }

    /// <summary>
    /// フェード用テクスチャ
    /// </summary>
    private Texture2D Texture;

    /// <summary>
    /// 透明度
    /// </summary>
    private float FadeAlpha = 0.0f;

    /// <summary>
    /// フェード中かどうか
    /// </summary>
    private bool IsFading = false;

    /// <summary>
    /// フェードステータス
    /// </summary>
    private Fade FadeState;

    /// <summary>
    /// フェード時間
    /// </summary>
    private float FadeSecMax;

    /// <summary>
    /// フェード中の時間
    /// </summary>
    private float FadeSec;

    /// <summary>
    /// フェード終了時に実行したい関数
    /// </summary>
    private Action OnFinished;



    /// <summary>
    /// 初期化
    /// </summary>
    public void Awake()
    {
        // A second FadeManager, for example one placed in a newly loaded scene, removes its whole
        // GameObject so only one fader is alive.
        if (this != Instance) {
            GameObject.Destroy(this.gameObject);
            return;
        }

        GameObject.DontDestroyOnLoad(this.gameObject);

        // A 1x1 white texture is enough. OnGUI tints it to black with alpha and stretches it over
        // the screen.
        Texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        Texture.SetPixel(0, 0, Color.white);
        Texture.Apply();

        // Starts true so the first screen can change scene before any fade has run.
        IsTransition = true;
    }

    /// <summary>
    /// フェード描画
    /// </summary>
    public void OnGUI()
    {
        // Nothing is drawn until a fade has started. After a fade ends the state is kept, so the
        // overlay stays drawn, opaque after BlackOut and clear after BlackIn.
        if (FadeState == Fade.None) {
            return;
        }

        // Only the alpha changes. The overlay is always black.
        GUI.color = new Color(0, 0, 0, FadeAlpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture);
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Update()
    {
        // フェード中透明度を変更して背景を暗くしたり明るくしたりする
        switch (FadeState) {
            case Fade.FadeIn:
                FadeSec += Time.deltaTime;
                // Lerp clamps t to 0..1. For example, in a 0.5 s fade-in after 0.25 s the alpha is
                // 0.5.
                FadeAlpha = Mathf.Lerp(1.0f, 0.0f, FadeSec / FadeSecMax);
                break;
            case Fade.FadeOut:
                FadeSec += Time.deltaTime;
                FadeAlpha = Mathf.Lerp(0.0f, 1.0f, FadeSec / FadeSecMax);
                break;
            default:
                break;
        }

        // 指定のフェード時間を過ぎたら、フェード終了
        if (FadeSec >= FadeSecMax) {
            // フェードを終了する
            IsFading = false;

            // Only a finished fade-in reopens transitions. A finished fade-out leaves IsTransition
            // false until the next BlackIn.
            if (FadeState == Fade.FadeIn) {
                // フェードインの場合は画面遷移可能
                IsTransition = true;
            }

            // 指定のメソッドを実行する
            if (OnFinished != null) {
                // The callback is cleared before its call so it does not fire again on later
                // frames, where FadeSec stays at or above FadeSecMax, and so a fade that it starts
                // keeps its own callback.
                Action func = OnFinished;
                OnFinished = null;
                func();
            }
        }
    }

    /// <summary>
    /// フェード中かどうか
    /// </summary>
    public bool IsFade()
    {
        return IsFading;
    }

    /// <summary>
    /// フェードの種類を取得する
    /// </summary>
    public Fade GetFade()
    {
        return FadeState;
    }

    /// <summary>
    /// 指定の秒数でフェードインする
    /// </summary>
    public void BlackIn(float sec, Action func = null)
    {
        // Calling this again replaces any pending callback from an earlier fade, and that callback
        // never runs.
        FadeState = Fade.FadeIn;
        FadeSec = 0;
        // A value of 0 finishes on the next Update. GameManager relies on this for an instant
        // black screen.
        FadeSecMax = sec;
        OnFinished = func;
        IsFading = true;
    }

    /// <summary>
    /// 指定の秒数でフェードアウトする
    /// </summary>
    public void BlackOut(float sec, Action func = null)
    {
        FadeState = Fade.FadeOut;
        FadeSec = 0;
        FadeSecMax = sec;
        OnFinished = func;
        IsFading = true;

        // フェードアウト中は画面遷移不可
        IsTransition = false;
    }
}
