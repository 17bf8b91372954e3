/*
 * Singleton that plays background music and sound effects from the AudioSource components on its
 * child objects named by NameBgmObj and NameSeObj, and keeps itself across scene loads. Bgm and Se
 * values are used directly as list indexes, so the component order on each child must match the
 * enum order. PlayBgm and StopBgm only set up a fade, which UpdateBgm advances every frame by
 * scaling the current track's volume by BgmCurve, the default volume and BgmConfigVolume.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton<SoundManager> {
	/// <summary>
	/// Sampled over 0 to 1 during fades: forward for fade-in and backward for fade-out.
	/// </summary>
	public AnimationCurve BgmCurve;			// BGMフェードカーブ

	public enum Bgm {
		Top,
		Game,
		None
	}

	public enum Se {
		SelectObject,
		PutObject,
		Goal,
		Clear,
		Failed,
		Cancel,
		Decide,
		Start,
		CubeRoll
	};

	private enum VolumeFade {
		None,
		In,
		Out
	};

	private float _BgmFadeTime;				// BGMフェード時間（秒）
	private VolumeFade _BgmVolFade;			// BGMのフェード
	private float _BgmCurveTimer;			// フェード時間計算用
	private AudioSource _CurrentBgm;		// 再生中のBGM

	private readonly string NameBgmObj = "bgm";
	private readonly string NameSeObj = "se";
	private List<AudioSource> _Bgm = new List<AudioSource>();
	private List<AudioSource> _Se = new List<AudioSource>();
	private float _DefaultBgmVolume = 1.0f;
	// コンフィグの音量
	public float BgmConfigVolume { get; set; }

	/// <summary>
	/// Kept as an int so it can index _Bgm directly.
	/// </summary>
	private int _PlayingBgm = (int)Bgm.None;
	public Bgm PlayingBgm
	{
		get { return (Bgm)_PlayingBgm; }
	}

	void Awake()
	{
		// シーン遷移しても壊さない
		if(this != Instance) {
			// A second copy created by loading a scene removes itself, so the first instance and
			// its gathered sources stay the only ones.
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);

		// BGM格納
		Transform trans = this.transform.FindChild(NameBgmObj);
		AudioSource[] audios = trans.GetComponents<AudioSource>();
		foreach(AudioSource audio in audios) _Bgm.Add(audio);

		// SE格納
		trans = this.transform.FindChild(NameSeObj);
		audios = trans.GetComponents<AudioSource>();
		foreach(AudioSource audio in audios) _Se.Add(audio);
	}

	// Use this for initialization
	void Start ()
	{
		BgmConfigVolume = (Singleton<SaveManager>.Instance.Config.IsSound) ? 1.0f : 0.0f;
	}
	
	// Update is called once per frame
	void Update()
	{
		UpdateBgm();
		UpdateSe();
	}

	/**
	 * BGM再生設定
	 * @param bgm 再生BGM
	 * @param time フェードインする秒数
	 */
	public void PlayBgm(Bgm bgm, float time)
	{
		// Noneなら処理しない
		if(bgm == Bgm.None) return;

		// 再生中のBGMなら再生しない
		if(_PlayingBgm == (int)bgm) return;

		// もろもろ設定
		if(_CurrentBgm != null) _CurrentBgm.Stop();
		_PlayingBgm = (int)bgm;
		// The enum value is the list index: Bgm.Game (1) picks the second AudioSource on the bgm
		// child.
		_CurrentBgm = _Bgm[_PlayingBgm];
		_CurrentBgm.Play();
		// With a positive time the track starts silent and UpdateBgm raises it; otherwise it goes
		// straight to the full scaled volume.
		if(time > 0.0f) {
			_CurrentBgm.volume = 0.0f;
			_BgmCurveTimer = 0.0f;
			_BgmVolFade = VolumeFade.In;
			_BgmFadeTime = time;
		}
		else {
			_CurrentBgm.volume = _DefaultBgmVolume * BgmConfigVolume;
		}
	}

	/**
	 * BGM停止
	 * @param time フェードアウトする秒数
	 */
	public void StopBgm(float time)
	{
		// Cleared before the sound check, so PlayBgm will start the same track again even when
		// sound is off.
		_PlayingBgm = (int)Bgm.None;
		if(!Singleton<SaveManager>.Instance.Config.IsSound) return;

		if(time > 0.0f) {
			_BgmCurveTimer = 0.0f;
			_BgmVolFade = VolumeFade.Out;
			_BgmFadeTime = time;
		}
		else {
			_CurrentBgm.Stop();
		}
	}

	/**
	 * 再生中のBGM停止
	 */
	public void PauseBgm()
	{
		// 再生中じゃないなら
		if(_PlayingBgm == (int)Bgm.None) return;

		_CurrentBgm.Pause();
	}

	/**
	 * 停止中のBGM再開
	 */
	public void ResumeBgm()
	{
		// 再生中じゃないなら
		if(_PlayingBgm == (int)Bgm.None) return;

		_CurrentBgm.UnPause();
	}

	/**
	 * SE再生
	 * @param type 再生SE
	 */
	public void PlaySe(Se type)
	{
		if(!Singleton<SaveManager>.Instance.Config.IsSound) return;

		try {
			// Any exception from the lookup or Play, such as a Se value beyond the sources
			// present, is caught and the effect is skipped.
			_Se[(int)type].Play();
		}
		catch {
		}
	}

	/**
	 * BGM更新
	 */
	private void UpdateBgm()
	{
		// BGM再生中じゃないなら処理しない
		if(!_CurrentBgm) return;

		// フェード処理
		float vol = 0.0f;
		switch(_BgmVolFade) {
		// フェードイン
		case VolumeFade.In:
			float curveSpeed = (1.0f / _BgmFadeTime);
			// The timer runs from 0 to 1: with time 2 and a 0.016 s frame it grows by 0.008,
			// reaching 1 after about 125 frames.
			_BgmCurveTimer += Time.deltaTime * curveSpeed;
			if(_BgmCurveTimer >= 1.0f) {
				_BgmCurveTimer = 1.0f;
				_BgmVolFade = VolumeFade.None;
			}
			float val = BgmCurve.Evaluate(_BgmCurveTimer);
			vol = val * _DefaultBgmVolume;
			break;
		// フェードアウト
		case VolumeFade.Out:
			curveSpeed = (1.0f / _BgmFadeTime);
			_BgmCurveTimer += Time.deltaTime * curveSpeed;
			if(_BgmCurveTimer >= 1.0f) {
				_BgmCurveTimer = 1.0f;
				_BgmVolFade = VolumeFade.None;
				_CurrentBgm.Stop();
			}
			val = BgmCurve.Evaluate(1.0f - _BgmCurveTimer);
			vol = val * _DefaultBgmVolume;
			break;
		default:
			// Outside a fade, a paused or stopped track gets volume 0.
			if(_CurrentBgm.isPlaying) vol = _DefaultBgmVolume;
			break;
		}
		_CurrentBgm.volume = vol * BgmConfigVolume;
	}

	/**
	 * SE更新
	 */
	private void UpdateSe()
	{
	}
}
