/*
 * Base class for popups: OnOpen and OnClose broadcast SendMessageOpenPopup or
 * SendMessageClosePopup to the components on the same GameObject, then show or hide the UI object.
 * Overrides call these to keep the broadcast.
 */
using UnityEngine;

/// <summary>
/// ポップアップ ベースクラス
/// </summary>
public class PopupBase : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	//	Public Member Variable
	//-------------------------------------------------------------------------------------------
	public GameObject UI;

	//---------------------------------------------
	//	表示する
	//---------------------------------------------
	public virtual void OnOpen()
	{
		// With default options, SendMessage logs an error when no component on this GameObject has
		// the method, so a receiver such as PopupUI must sit alongside.
		gameObject.SendMessage( "SendMessageOpenPopup" );
		UI.SetActive( true );
	}

	//---------------------------------------------
	//	閉じる
	//---------------------------------------------
	public virtual void OnClose()
	{
		gameObject.SendMessage( "SendMessageClosePopup" );
		UI.SetActive( false );
	}
}
