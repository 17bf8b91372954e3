/*
 * A tap resets the stage, then the panels, then plays the decide sound.
 */
using UnityEngine;

/// <summary>
/// リセットボタン
/// </summary>
public class ResetButton : MonoBehaviour
{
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
	//	ヒット
	//---------------------------------------------
	public void OnTap()
	{
		// The stage is reset before PanelManager so the panels are rebuilt against the fresh stage
		// state.
		StageManager.Instance.ResetStage();
		PanelManager.Instance.Reset();
		SoundManager.Instance.PlaySe( SoundManager.Se.Decide );
	}
}
