using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup shown when a stage is failed. Closing it restarts the stage through the StartButton on the
/// same object.
/// </summary>
public class Failed : PopupBase {
	private StartButton _StartButton;

	#region ライフサイクル

	// Use this for initialization
	void Start () {
		_StartButton = GetComponent<StartButton>();
	}
	
	// Update is called once per frame
	void Update () {
	}
    #endregion

    /// <summary>
    /// ポップアップ展開
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();

        AdRectangleADG.Show(AdRectangleADG.AdType.Common);
    }

    /// <summary>
    /// ポップアップ終了
    /// </summary>
    public override void OnClose() {
		base.OnClose();

		// Needs a StartButton component on this GameObject. Without one this throws after the
		// popup has closed.
		_StartButton.OnRetry();

        AdRectangleADG.Hide();
    }
}
