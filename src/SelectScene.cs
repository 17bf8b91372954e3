/*
 * Builds the stage-select grid. It places one button per stage in rows of ten, shows the "open"
 * child for cleared stages and "close" otherwise, and wires clicks and labels only for released
 * stages. Lock messages for locked rows are queued in onShow and created after all the buttons.
 * The Content height is sized for scrolling, and a tap stores the stage in
 * StageManager.StageNoNext and opens SelectPopup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectScene : MonoBehaviour
{
	public GameObject Content;

	/// <summary>
	/// The column pitch is 144+24 = 168 and the row pitch is 144+48 = 192, with a 90-pixel header
	/// above the first row.
	/// </summary>
	private static readonly float _OffsetX = 24f;
	private static readonly float _OffsetY = 48f;
	private static readonly float _BoxW = 144f;
	private static readonly float _BoxH = 144f;
	private static readonly float _HeaderOffset = 90f;

	private SelectPopup _Popup = null;

	private void Awake()
	{
		// When no fade is active, the screen is blacked out instantly while the grid is built.
		if ( !FadeManager.Instance.IsFade() ) {
			FadeManager.Instance.BlackOut( 0.0f, null );
		}
	}

	private void Start()
	{
		var go_btn = Resources.Load( "Prefab/UI/StageSelectButton" ) as GameObject;
		var stage = SaveManager.Instance.Stage;

		System.Action onShow = ( () => { } );

		// The first button's centre is at x = 72 and y = -72-90 = -162.
		var pos = new Vector3( _BoxW * 0.5f, -_BoxH * 0.5f - _HeaderOffset, 0 );
		// The starting height covers the header, two button heights and one gap: 288+48+90 = 426.
		// Each extra row adds 192, so 30 stages give 810.
		float height = _BoxH * 2.0f + _OffsetY + _HeaderOffset;

		for ( int i = 0 ; i < Define.MAX_STAGE ; i++ ) {
			int stage_no = i + 1;

			int x = i % 10;
			// Every tenth stage after the first starts a new row at the left edge.
			if ( x == 0 && i != 0 ) {
				pos.x = _BoxW * 0.5f;
				pos.y -= _BoxH + _OffsetY;
				height += _BoxH + _OffsetY;

				// A row counts as locked when its first stage is unreleased. stage_no and y are
				// declared inside the loop, so each queued closure keeps its own row's values.
				if ( !stage[stage_no].IsReleased ) {
					float y = pos.y;
					onShow += ( () => {
						// The path is formatted with stage_no / 10, e.g. stage 21 gives 2.
						var src = Resources.Load<GameObject>( string.Format( Define.PATH_SELECT_LOCK_MSG, stage_no / 10 ) );
						var instance = GameObject.Instantiate<GameObject>( src );

						instance.transform.SetParent( this.Content.transform, false );
						var rect_trans = instance.GetComponent<RectTransform>();
						var pos_ = rect_trans.localPosition;
						pos_.y = y;
						rect_trans.localPosition = pos_;
					});
				}
			}

			var instance_ = GameObject.Instantiate( go_btn, Vector3.zero, Quaternion.identity ) as GameObject;
			instance_.transform.SetParent( this.Content.transform, false );
            
			var rect_trans_ = instance_.GetComponent<RectTransform>();
			// The offset is added to the prefab's own local position rather than replacing it.
			rect_trans_.localPosition += pos;

			pos.x += _BoxW + _OffsetX;

			Transform push;
			if ( stage[stage_no].IsClear ) {
				push = instance_.transform.FindChild( "open" );
				push.gameObject.SetActive( true );
			}
			else {
				push = instance_.transform.FindChild( "close" );
				push.gameObject.SetActive( true );
			}

			// Unreleased stages get no click listener and no label text.
			if ( stage[stage_no].IsReleased ) {
				var btn = push.GetComponent<Button>();
				btn.onClick.AddListener( () => {
					this.OnTouchStage( stage_no );
				} );

				var text = push.FindChild( "Text" ).GetComponent<Text>();
				text.text = string.Format( Define.STAGE_SELECT_NO, stage_no );
			}
		}

		// Running this after every button is created makes the lock messages later siblings, so
		// they draw above the buttons.
		onShow();

		//	スクロール設定
		var rect_ = Content.GetComponent<RectTransform>();
		// This resets the scroll to the top and sets the content height computed above.
		rect_.localPosition = new Vector3( 0, 0, 0 );
		rect_.sizeDelta = new Vector2( 0, height );

		_Popup = GetComponent<SelectPopup>();

		// The fade-in runs only when the screen is currently faded out, and the banner appears
		// once it completes.
		if ( FadeManager.Instance.GetFade() == FadeManager.Fade.FadeOut ) {
			FadeManager.Instance.BlackIn( 0.5f, () => {
				AdBanner.Show();
			} );
		}

		SoundManager.Instance.PlayBgm( SoundManager.Bgm.Top, 0.5f );

		if ( GoogleAnalyticsV4.instance != null ) {
			GoogleAnalyticsV4.instance.StartSession();
			GoogleAnalyticsV4.instance.LogScreen( "Select" );
			GoogleAnalyticsV4.instance.StopSession();
		}
	}

	private void Update()
	{
		
	}

	private void OnTouchStage( int index )
	{
		// The static StageNoNext carries the choice into SelectPopup and on into the game scene.
		StageManager.StageNoNext = index;
		_Popup.OnOpen();
	}

	public void OnReturn()
	{
		AdBanner.Hide();

		FadeManager.Instance.BlackOut( 0.5f, () => {
			SceneManager.LoadScene( "top" );
		} );

		SoundManager.Instance.PlaySe( SoundManager.Se.Cancel );
	}

	public void OnReview()
	{
		Plugins.ShowReviewPage( Define.APP_ID );
		if ( GoogleAnalyticsV4.instance != null ) {
			GoogleAnalyticsV4.instance.LogEvent( "Review", "Button", string.Empty, 0 );
		}
	}
}
