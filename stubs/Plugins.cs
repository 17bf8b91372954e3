// Stand-in for the game's device plugin (native dialogs, review page, LINE / Instagram share, saving
// to the gallery, screen density): no phone here, each call prints "device: ...". A dialog stays
// open until the host answers it (the Player's `answer N`); decide is button 0, cancel button 1.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Plugins
{
	private class Dialog
	{
		public string Target, Method;
	}

	private static readonly List<Dialog> _Dialogs = new List<Dialog>();

	public static void ShowAlert(string title, string message, string cancel, string decide, string target, string method)
	{
		Console.WriteLine("device: dialog \"{0}\" [0: {1}] [1: {2}]", message.Replace("\n", " "), decide, cancel);
		_Dialogs.Add(new Dialog { Target = target, Method = method });
	}

	public static void ShowReviewAndPlusOne(string message, string yes, string no)
	{
		Console.WriteLine("device: review dialog \"{0}\" [0: {1}] [1: {2}]", message.Replace("\n", " "), yes, no);
		_Dialogs.Add(new Dialog());
	}

	/// <summary>Host: taps button N of the dialog on top; false when none is open.</summary>
	public static bool Answer(int button)
	{
		if (_Dialogs.Count == 0) return false;
		Dialog d = _Dialogs[_Dialogs.Count - 1];
		_Dialogs.RemoveAt(_Dialogs.Count - 1);
		Console.WriteLine("device: answer " + button);
		if (d.Target != null) GameObject.Find(d.Target).SendMessage(d.Method, button.ToString());
		return true;
	}

	public static void ShowReviewPage(string appId) { Console.WriteLine("device: review page " + appId); }

	public static void ShareLine(string comment, string path)
	{
		Console.WriteLine("device: LINE \"{0}\" {1}", comment, path);
	}

	public static void ShareInstagram(string comment, string path)
	{
		Console.WriteLine("device: Instagram \"{0}\" {1}", comment.Replace("\n", " "), path);
	}

	public static void SaveImage(string path)
	{
		Console.WriteLine("device: save image {0} ({1} bytes)", path, new FileInfo(path).Length);
	}

	public static float GetDensity() { return 1.0f; }
}
