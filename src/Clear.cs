/*
 * Runs the stage-clear popup. On open, it reports the clear to the tutorial, analytics and save
 * data, and decides whether the next-stage button can be used. Its buttons lead to stage select, a
 * retry, the next stage or sharing. Outside the tutorial it shows a rectangle ad, which each exit
 * hides. During the tutorial, every button under NextButton's parent starts disabled, and Update
 * enables NextButton once the tutorial expects that tap.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clear : PopupBase
{
	public Button NextButton;
	public GameObject Dummy;
	
	private StartButton _StartButton;
	
	private Share _Share;
	
	private void Start()
	{
		_StartButton = GetComponent<StartButton>();
		_Share       = GetComponent<Share>();
		
		if (Singleton<TutorialManager>.Instance.IsTutorial)
		{
			Transform root = NextButton.transform.parent;
			
			for(int i = 0, max = root.childCount; i < max; ++ i)
			{
				Transform child = root.GetChild(i);
				
				Button button = child.GetComponent<Button>();
				
				if (button != null)
				{
					button.interactable = false;
				}
			}
		}
	}
	
	private void Update()
	{
		if (Singleton<TutorialManager>.Instance.IsTutorial)
		{
			if (Singleton<TutorialManager>.Instance.IsTapButton(TutorialCommand.Button.NextWorld))
			{
				NextButton.interactable = true;
			}
		}
	}
	
	public override void OnOpen()
	{
		base.OnOpen();
		
		if (Singleton<TutorialManager>.Instance.IsTutorial)
		{
			// Lets the tutorial move past its wait-for-clear step.
			if (Singleton<TutorialManager>.Instance.CurrentCmd == TutorialCommand.Cmd.WaitClear)
			{
				Singleton<TutorialManager>.Instance.IsEndAction = true;
			}
		}
		
		if (Singleton<StageManager>.Instance.StageNo >= Define.MAX_STAGE)
		{
			NextButton.interactable = false;
		}
		
		if (Singleton<TutorialManager>.Instance.IsTutorial)
		{
			Dummy.SetActive(true);
		}
		else
		{
			AdRectangle.Show(AdRectangle.AdType.Clear);
		}

		// Checked before ClearStage marks the stage, so the analytics events fire only on the
		// first clear.
		if (Singleton<SaveManager>.Instance.Stage[Singleton<StageManager>.Instance.StageNo].IsClear == false)
		{
            int clear_time = Singleton<GameManager>.Instance.ClearSec;

			if (GoogleAnalyticsV4.instance != null)
			{
				GoogleAnalyticsV4.instance.LogEvent("Clear", string.Format("Stage{0}", Singleton<StageManager>.Instance.StageNo), string.Empty, clear_time);
				GoogleAnalyticsV4.instance.LogEvent("Game", string.Format("Stage{0}", Singleton<StageManager>.Instance.StageNo), "Clear", 1);
			}
		}

		Singleton<SaveManager>.Instance.ClearStage(Singleton<StageManager>.Instance.StageNo);
		
		// NextButton is already off when StageNo is at or past MAX_STAGE, so the && skips the
		// Stage[StageNo + 1] lookup in that case.
		if (NextButton.interactable && !Singleton<SaveManager>.Instance.Stage[Singleton<StageManager>.Instance.StageNo + 1].IsReleased)
		{
			NextButton.interactable = false;
		}
	}
	
	public void OnStageSelect()
	{
		Singleton<GameManager>.Instance.ReturnStageSelect();
		
		AdRectangle.Hide();
	}
	
	public override void OnClose()
	{
		base.OnClose();
		
		// Closing the popup restarts the stage through the StartButton on the same object.
		_StartButton.OnRetry();
		
		AdRectangle.Hide();
	}
	
	public void OnNext()
	{
		Singleton<GameManager>.Instance.NextStage();
		
		AdRectangle.Hide();
	}
	
	public void OnTwitter()
	{
		string comment = string.Format(Define.SHARE_TWITTER_COMMENT, string.Format(Define.SHARE_MESSAGE_CLEAR, Singleton<StageManager>.Instance.StageNo));
		
		SetThumbnailPath();
		
		_Share.Twitter(comment);
	}
	
	public void OnLine()
	{
		SetThumbnailPath();
		
		_Share.Line();
	}
	
	public void OnInstagram()
	{
		SetThumbnailPath();
		
		_Share.Instagram();
	}
	
	private void SetThumbnailPath()
	{
		// Each share handler sets this path first, so the thumbnail matches the current StageNo.
		_Share.Path = string.Format(Define.PATH_STAGE_THUMBNAIL, Singleton<StageManager>.Instance.StageNo);
	}
}
