/*
 * Drives one touchable panel that mirrors the entry of PanelManager.Instance.Panel picked by the
 * number after "Panel" in its GameObject name. Update re-reads that entry every frame. A count
 * above zero shows the number and enables input, while zero or less clears the text, hides the
 * cursor and dims the image. Selection is shared through PanelManager.IndexSelected: this panel
 * claims it through OnTouchPanel when the index matches and drops its cursor otherwise. Press,
 * release and pointer-exit handlers select or cancel through PanelManager, and during a tutorial
 * only the panel named by the current TapPanel command reacts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// パネルパーツ
/// </summary>
public class PartsPanel : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	//	Private Member Variable
	//-------------------------------------------------------------------------------------------
	private int _Index = 0;
	private bool _Enable = false;							//	パネルが使用可能かのフラグ
	private bool _IsUpdate = false;
	private Text _Num = null;
	private bool _IsSelected = false;						//	パネルが選択されているか
	private Image _Image = null;
	private GameObject _Cursor = null;						//	カーソル画像
	private bool _IsTouchDown = false;

	//---------------------------------------------
	//	初期化
	//---------------------------------------------
	private void Start()
	{
		_Num = transform.FindChild( "num" ).GetComponent<Text>();
		_Image = transform.FindChild( "mesh" ).GetComponent<Image>();
		_Cursor = transform.FindChild( "cursor" ).gameObject;
		
		// The index comes from the name suffix, e.g. "Panel3" gives 3, and a suffix that is not
		// digits makes Int32.Parse throw. It must be set before UpdatePanelInfo, which reads
		// Panel[_Index].
		_Index = System.Int32.Parse( gameObject.name.Substring( "Panel".Length ) );
		UpdatePanelInfo();
	}

	//---------------------------------------------
	//	更新
	//---------------------------------------------
	private void Update()
	{
		// This runs before the _IsUpdate check because UpdatePanelInfo is what sets _IsUpdate, so
		// a panel whose count rises above zero again starts responding.
		UpdatePanelInfo();

		if ( !_IsUpdate ) {
			return;
		}

		// If the manager's selected index points here but this panel is not yet selected, the
		// selection was changed elsewhere, and OnTouchPanel claims it.
		if ( _Index == PanelManager.Instance.IndexSelected ) {
			if ( !_IsSelected ) {
				OnTouchPanel();		//	パネルが変更された
			}
		}
		else {
			if ( _IsSelected ) {
				_IsSelected = false;
				_Cursor.SetActive( false );
			}
		}
	}

	//---------------------------------------------
	//	GUI更新
	//---------------------------------------------
	public void OnGUI()
	{
		if ( !_IsUpdate ) {
			return;
		}

		// SetActive is called only when the cursor and the flag disagree, so repeated GUI events
		// do nothing in the steady state.
		if ( _Cursor.activeSelf != _IsSelected ) {
			_Cursor.SetActive( _IsSelected );
		}
	}

	//---------------------------------------------
	//	パネル情報更新
	//---------------------------------------------
	public void UpdatePanelInfo()
	{
		int num = PanelManager.Instance.Panel[_Index].num;

		if ( num > 0 ) {
			_Num.text = num.ToString();
			_IsUpdate = true;
			_Enable = true;
			// The image is fully opaque only while GameManager.Instance.IsAction is false, and
			// half-transparent while an action is running.
			SetPanelImageAlpha( !GameManager.Instance.IsAction );
		}
		else {
			_Enable = false;
			_Num.text = string.Empty;
			_IsUpdate = false;
			_Cursor.SetActive( false );
			_IsSelected = false;

			SetPanelImageAlpha( false );
		}
	}

	//---------------------------------------------
	//	タッチ
	//---------------------------------------------
	private void OnTouchPanel()
	{
		if ( !_IsUpdate ) {
			return;
		}

		StageAsset.PanelData panel = PanelManager.Instance.Panel[_Index];

		if ( !_IsSelected && _Enable ) {
			if ( panel.num > 0 ) {
				// Any previous selection is cancelled first. OnPanel then receives two callbacks:
				// the first only refreshes this panel, the second also clears _IsSelected before
				// refreshing.
				PanelManager.Instance.OnCancel();
				_IsSelected = true;

				PanelManager.Instance.OnPanel( _Index, (() => {
					UpdatePanelInfo();
				}), ( () => {
					_IsSelected = false;
					UpdatePanelInfo();
				}));

				// Tapping the tutorial's target panel marks the current tutorial step as done.
				if ( IsTutorialTarget() ) {
					TutorialManager.Instance.IsEndAction = true;
				}
			}
		}
	}

	//---------------------------------------------
	//	チュートリアルでの対象かの判定
	//---------------------------------------------
	private bool IsTutorialTarget()
	{
		if ( TutorialManager.Instance.IsTutorial &&
			TutorialManager.Instance.CurrentCmd == TutorialCommand.Cmd.TapPanel ) {

			// For a TapPanel command, CurrentParam holds the index of the panel that must be
			// tapped.
			int index = ( int )TutorialManager.Instance.CurrentParam;

			if ( _Index == index ) {
				return true;
			}
		}

		return false;
	}

	//---------------------------------------------
	//	リリース
	//---------------------------------------------
	public void OnTouchRelease()
	{
		if ( !_IsUpdate ) {
			return;
		}

		if ( TutorialManager.Instance.IsTutorial && !IsTutorialTarget() ) {
			return;
		}

		// A release after a press on an already selected panel deselects it. Otherwise the release
		// tries to select, and the sound plays even when OnTouchPanel changes nothing.
		if ( _IsSelected && _IsTouchDown ) {
			_IsSelected = false;
			PanelManager.Instance.OnCancel();
		}
		else {
			OnTouchPanel();
			SoundManager.Instance.PlaySe( SoundManager.Se.SelectObject );
		}

		_IsTouchDown = false;
	}

	//---------------------------------------------
	//	プレス
	//---------------------------------------------
	public void OnTouchDown()
	{
		if ( !_IsUpdate ) {
			return;
		}

		if ( TutorialManager.Instance.IsTutorial && !IsTutorialTarget() ) {
			return;
		}

		_IsTouchDown = true;
	}

	//---------------------------------------------
	//	カーソルが外れた
	//---------------------------------------------
	public void OnPointerExit()
	{
		if ( !_IsUpdate ) {
			return;
		}

		if ( TutorialManager.Instance.IsTutorial && !IsTutorialTarget() ) {
			return;
		}

		// Moving off the panel while pressed selects it at once. Clearing _IsTouchDown means a
		// later release takes the select branch, not the cancel one.
		if ( _IsTouchDown ) {
			OnTouchPanel();
			SoundManager.Instance.PlaySe( SoundManager.Se.SelectObject );
		}

		_IsTouchDown = false;
	}

	//---------------------------------------------
	//	パネルイメージのアルファ更新
	//---------------------------------------------
	private void SetPanelImageAlpha( bool active )
	{
		// This skips the call when no "mesh" Image was found.
		if ( _Image == null ) {
			return;
		}
		
		var color = _Image.color;
		
		if ( active ) {
			// Active panels use alpha 1.0 and inactive ones 0.5.
			color.a = 1.0f;
		}
		else {
			color.a = 0.5f;
		}

		_Image.color = color;
	}
}
