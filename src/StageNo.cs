using UnityEngine;
using UnityEngine.UI;

public class StageNo : MonoBehaviour
{
	public Text TextStageNo;

	// Use this for initialization
	void Start ()
	{
		// Define.STAGE_NO is a format string; {0} is the stage number.
		TextStageNo.text = string.Format(Define.STAGE_NO, StageManager.Instance.StageNo);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
