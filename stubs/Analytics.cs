// Stand-in for the Google Analytics plugin: no analytics service here, each call prints
// "analytics: ...". Its object sets `instance` in Awake and is kept across scenes.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public static GoogleAnalyticsV4 instance;

	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void StartSession() { Console.WriteLine("analytics: session start"); }
	public void StopSession() { Console.WriteLine("analytics: session stop"); }
	public void LogScreen(string title) { Console.WriteLine("analytics: screen " + title); }

	public void LogEvent(string category, string action, string label, long value)
	{
		Console.WriteLine("analytics: event {0} {1} {2} {3}", category, action, label, value);
	}

	public void LogSocial(string network, string action, string target)
	{
		Console.WriteLine("analytics: social {0} {1} {2}", network, action, target);
	}
}
