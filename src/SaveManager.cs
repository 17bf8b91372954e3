/*
 * Persistent singleton that stores settings and per-stage flags in a binary file at
 * Define.SAVE_FILE. The file holds a 256-byte config block followed by STAGE_MAX records of 16
 * bytes each. Awake writes defaults on first run and then always loads, and Load rebuilds every
 * object through Reset before reading. ClearStage marks a clear and unlocks the next ten stages
 * once seven of the current ten are cleared. It then saves and may queue popups in a coroutine.
 */
using UnityEngine;
using System;
using System.IO;
using System.IO.Compression;
using System.Collections;


/// <summary>
/// セーブ管理
/// </summary>
public class SaveManager : Singleton<SaveManager>
{
	/// <summary>
	/// InitData writes this into Config.Version only when it creates a new file.
	/// </summary>
	private static long _Version = 1;

	/// <summary>
	/// These fixed block sizes set the file offsets: the config starts at 0 and stage record i
	/// starts at 256 + 16*i. Save and Load must both use the same values.
	/// </summary>
	private static readonly int CONFIG_SIZE		= 0x100;	//	256
	private static readonly int STAGE_SIZE		= 0x10;		//	16
	private static readonly int STAGE_MAX		= 128;		//	128

	//	セーブデータ
	[Button( "Save", "セーブ" )]
	public int SaveButton;
	[Button( "Load", "ロード" )]
	public int LoadButton;
	[Button( "Reset", "リセット" )]
	public int ResetButton;

	//	ボディー
	public ConfigData Config = null;
	/// <summary>
	/// InitData and ClearStage address stages by number starting at 1, so index 0 is not touched by
	/// them.
	/// </summary>
	public StageData[] Stage = new StageData[STAGE_MAX];

	//---------------------------------------------
	//	Awake
	//---------------------------------------------
	private void Awake()
	{
		// A second instance is destroyed, so only the first one found keeps living across scenes.
		if ( this != Instance ) {
			Destroy( this.gameObject );
			return;
		}

		DontDestroyOnLoad( this.gameObject );

		// The first run writes a default file so Load, which opens with FileMode.Open, finds one.
		if ( !File.Exists( Define.SAVE_FILE ) ) {
			InitData();
		}

		Load();
	}

	//---------------------------------------------
	//	初期化
	//---------------------------------------------
	private void Start()
	{
	}

	//---------------------------------------------
	//	更新
	//---------------------------------------------
	private void Update()
	{
	}

	//---------------------------------------------
	//	保存する
	//---------------------------------------------
	public void Save()
	{
		using ( FileStream fs = new FileStream( Define.SAVE_FILE, FileMode.Create, FileAccess.Write ) )
		using ( BinaryWriter w = new BinaryWriter( fs ) ) {
		
			int size = 0;

			//	Config
			Config.Save( w );
			size += CONFIG_SIZE;
			// Seeking skips the unused rest of the config block; the config writes only 11 bytes.
			w.Seek( size, SeekOrigin.Begin );

			//	Stage
			foreach ( StageData data in Stage ) {
				data.Save( w );
				size += STAGE_SIZE;

				// Each stage record writes 3 bytes, then jumps to the next 16-byte boundary.
				w.Seek( size, SeekOrigin.Begin );
			}
		}
	}

	//---------------------------------------------
	//	ロードする
	//---------------------------------------------
	public void Load()
	{
		//	リセット
		Reset();

		bool isInitData = false;
		using ( FileStream fs = new FileStream( Define.SAVE_FILE, FileMode.Open, FileAccess.Read ) )
		using ( BinaryReader r = new BinaryReader( fs ) ) {

			int size = 0;
			
			//	Config
			Config.Load( r );
			size += CONFIG_SIZE;

			fs.Seek( size, SeekOrigin.Begin );

			//	Stage
			foreach ( StageData data in Stage ) {
				data.Load( r );
				size += STAGE_SIZE;
				// Reads jump to the same fixed offsets Save used, so a file written with other
				// sizes would misalign every record.
				fs.Seek( size, SeekOrigin.Begin );
			}
		}

		if ( isInitData ) {
			Save();
		}
	}

	//---------------------------------------------
	//	リセットする
	//---------------------------------------------
	private void Reset()
	{
		// Reset creates new objects, so references to the old Config or StageData taken before a
		// Load do not see the loaded values.
		Config = new ConfigData();

		Stage = new StageData[STAGE_MAX];
		for ( int i = 0 ; i < STAGE_MAX ; i++ ) {
			Stage[i] = new StageData();
		}
	}

	//---------------------------------------------
	//	データの初期化
	//---------------------------------------------
	public void InitData()
	{
		Reset();

		//	Config
		Config.Version	= _Version;
		Config.IsSound	= true;

		//	Stage
		for ( int i = 1 ; i <= 10 ; ++i ) {
			Stage[i].IsReleased = true;
		}

		Save();
	}

	//---------------------------------------------
	//	クリア情報の設定
	//---------------------------------------------
	public void ClearStage( int stage_no )
	{
		Stage[stage_no].IsClear = true;

		bool isReleaseNext = false;

		int count = 0;
		// For example, stage_no 13 gives group 1, start 11 and end 20, and Stage[21] decides
		// whether the next ten are already released.
		int group = ( stage_no - 1 ) / 10;
		int start = group * 10 + 1;
		int end = ( group + 1 ) * 10;

		//	次のステージが未解放のときだけ解放する
		if ( !Stage[start + 10].IsReleased ) {
			for ( int i = start; i <= end; ++i ) {
				if ( Stage[i].IsClear ) {
					count++;
				}
			}

			// Seven or more clears out of ten release the whole next block; after this step start
			// and end hold that block, e.g. 21 to 30.
			if ( count >= 7 ) {
				start += 10;
				end += 10;

				for ( int i = start; i <= end; ++i ) {
					Stage[i].IsReleased = true;
				}

				isReleaseNext = true;

				// The flags are still set, but no popup is shown when the new range goes past
				// Define.MAX_STAGE.
				if ( start > Define.MAX_STAGE || end > Define.MAX_STAGE ) {
					isReleaseNext = false;
				}
			}
		}

		Save();

		if ( isReleaseNext ) {
			// The group passed is the one just completed, while start and end name the newly
			// released range.
			StartCoroutine( ShowPopup( group, start, end ) );
		}
	}

	//---------------------------------------------
	//	ポップアップ出す
	//---------------------------------------------
	private IEnumerator ShowPopup( int group, int start, int end )
	{
		// Groups 0 and 2 show the review prompt and group 1 shows a share alert. Any other group
		// goes straight to the release message.
		switch ( group ) {
			case 0:
			case 2: {
				Plugins.ShowReviewAndPlusOne( Define.TEXT_REVIEW, Define.TEXT_REVIEW_YES, Define.TEXT_REVIEW_NO );
			}
			break;
			case 1: {
				UIManager.Instance.ShowAlert( Define.TEXT_RECOMMEND_SHARE, "OK" ); 
				// The coroutine polls each frame until the share alert is dismissed, so the
				// release alert does not replace it.
				while ( UIManager.Instance.IsShowAlert ) {
					yield return new WaitForEndOfFrame();
				}
			}
			break;
		}

		UIManager.Instance.ShowAlert( string.Format( Define.STAGE_RELEASE, start, end ), "OK" );
	}

	//---------------------------------------------
	//	設定情報
	//---------------------------------------------
	[Serializable]
	public class ConfigData
	{
		public long Version = 0;

		public bool IsSound = true;		//	サウンド
		public bool IsTutorial1 = false;		//	チュートリアル見た
		public bool IsReview = false;

		//	セーブ保存
		public void Save( BinaryWriter w )
		{
			// The write order must match Load: three booleans and then an Int64, 11 bytes that fit
			// in CONFIG_SIZE.
			w.Write( IsSound );
			w.Write( IsTutorial1 );
			w.Write( IsReview );
			w.Write( Version );
		}

		//	セーブロード
		public void Load( BinaryReader r )
		{
			IsSound			= r.ReadBoolean();
			IsTutorial1		= r.ReadBoolean();
			IsReview		= r.ReadBoolean();
			Version			= r.ReadInt64();
		}
	}

	//---------------------------------------------
	//	ステージ情報
	//---------------------------------------------
	[Serializable]
	public class StageData
	{
		public bool IsClear = false;		//	クリア
		public bool IsReleased = false;		//	解放
		public bool IsHint = false;			//	ヒント見た

		//	セーブ保存
		public void Save( BinaryWriter w )
		{
			// This writes 3 bytes in the same order Load reads them, well inside STAGE_SIZE.
			w.Write( IsClear );
			w.Write( IsReleased );
			w.Write( IsHint );
		}

		//	セーブロード
		public void Load( BinaryReader r )
		{
			IsClear		= r.ReadBoolean();
			IsReleased	= r.ReadBoolean();
			IsHint		= r.ReadBoolean();
		}

		public static void Copy( StageData src, ref StageData dest )
		{
			// dest is given a new object, so the caller's variable ends up pointing at a copy and
			// the object it held before is left unchanged.
			dest = new StageData();

			dest.IsClear = src.IsClear;
			dest.IsHint = src.IsHint;
			dest.IsReleased = src.IsReleased;
		}
	}
}
