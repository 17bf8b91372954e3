/*
 * Typewriter text box for the tutorial: Show starts revealing a message at 25 characters a second,
 * a first tap completes the reveal and a later tap sets IsTap, and Hide clears the box.
 * TutorialManager polls IsFinishMessage and IsTap to decide when a step ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialText : MonoBehaviour {

	public GameObject Object;

	private Text _TextTutorial;
	private GameObject _Arrow;

	private bool _IsEnableTap;
	private bool _IsTap;
	private string _Message;
	private float _Timer;
	private bool _FinishedDisplay;
	private bool _IsArrow;

	public bool IsTap
	{
		get{return _IsTap;}
		set{_IsTap = value;}
	}

	public bool IsFinishMessage
	{
		get {return _FinishedDisplay;}
	}

	void Start () {
		_TextTutorial = Object.transform.FindChild( "Text" ).GetComponent<Text>();
		_Arrow = Object.transform.FindChild( "cursor" ).gameObject;
	}

	void Update () {
		if( _IsEnableTap ){
			if( Input.GetMouseButtonUp(0) ){
				if( _FinishedDisplay ){
					_IsTap = true;
				}else{
					// Setting the timer to the message length makes the reveal below finish the
					// whole message in this same frame.
					_Timer = _Message.Length;
				}
			}
		}

		if( !_FinishedDisplay && _Message != null )
		{
			// The text appears at 25 characters per second, so a 50-character message needs 2 s.
			_Timer += Time.deltaTime*25;
			int i = (int)_Timer;
			if( i >= _Message.Length ){
				i = _Message.Length;
				_FinishedDisplay = true;
				if( _IsArrow ) _Arrow.SetActive(true);
			}
			string tmp = _Message.Substring(0,i);
			int pos = tmp.LastIndexOf("<");
			// When the revealed part ends on a '<', the timer jumps past the next '</...>' closing
			// tag, so a markup span appears at once instead of as raw tag text.
			if( pos >= 0 && pos == tmp.Length - 1 ){
				pos = _Message.IndexOf("</",pos+1);
				pos = _Message.IndexOf(">",pos+1);
				_Timer = pos + 1;
				tmp = _Message.Substring(0,(int)_Timer);
			}
			_TextTutorial.text = tmp;
		}
	}

	public void Show( string text , bool arrow = false )
	{
		Object.SetActive(true);
		_Arrow.SetActive(false);
		_Message = text;
		_TextTutorial.text = string.Empty;
		_Timer = 0;
		_IsEnableTap = true;
		_IsTap = false;
		_FinishedDisplay = false;
		_IsArrow = arrow;
	}

	public void Hide()
	{
		_TextTutorial.text = null;
		_IsEnableTap = false;
		_IsTap = false;
		Object.SetActive(false);
		_Arrow.SetActive(false);
		_IsArrow = false;
	}

	public void SetArrow()
	{
		_Arrow.SetActive(true);
	}

	public void SetFontSize( int size )
	{
		_TextTutorial.text = string.Empty;
		_TextTutorial.fontSize = size;
	}
}
