/*
 * Receives the open and close messages sent by PopupBase on the same GameObject. It toggles the
 * Popup object and keeps the global UIManager.Instance.IsPopup flag in step with it.
 */
using UnityEngine;

/// <summary>
/// ポップアップ UI 制御
/// </summary>
public class PopupUI : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	//	Public Member Variable
	//-------------------------------------------------------------------------------------------
	public GameObject Popup;

	//---------------------------------------------
	//	初期化
	//---------------------------------------------
	private void Start()
	{
		// Each scene starts with the flag cleared, so a popup left open in an earlier scene does
		// not still count as shown.
		UIManager.Instance.IsPopup = false;	
	}

	//---------------------------------------------
	//	更新
	//---------------------------------------------
	private void Update()
	{
	}

	//---------------------------------------------
	//	ポップアップ表示メッセージ受け取り
	//---------------------------------------------
	private void SendMessageOpenPopup()
	{
		Popup.SetActive( true );
		// The flag is raised only through this message, so popups opened without PopupBase are not
		// reflected in IsPopup.
		UIManager.Instance.IsPopup = true;
	}

	//---------------------------------------------
	//	ポップアップ閉じるメッセージ受け取り
	//---------------------------------------------
	private void SendMessageClosePopup()
	{
		Popup.SetActive( false );
		UIManager.Instance.IsPopup = false;
	}
}
