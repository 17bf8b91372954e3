// Stand-ins for the game's ad wrappers (banner, half banner, interstitial, rectangles, game ad),
// the Adstir video ad and Nend's NendAdInterstitial object: no ad network here, each prints what it
// was asked as "ad: ..." (NendAdInterstitial only keeps its Instance).
using System;
using System.Collections;
using UnityEngine;

public static class AdBanner
{
	public static void Show() { Console.WriteLine("ad: banner show"); }
	public static void Hide() { Console.WriteLine("ad: banner hide"); }
}

public static class AdHalfBanner
{
	public static void Show() { Console.WriteLine("ad: half banner show"); }
	public static void Hide() { Console.WriteLine("ad: half banner hide"); }
}

public static class AdInterstitial
{
	public enum Type { Default, Admob }
	public static void Show(Type type) { Console.WriteLine("ad: interstitial " + type); }
}

public static class AdRectangle
{
	public enum AdType { Clear }
	public static void Show(AdType type) { Console.WriteLine("ad: rectangle show " + type); }
	public static void Hide() { Console.WriteLine("ad: rectangle hide"); }
}

public static class AdRectangleADG
{
	public enum AdType { Common, Movie, Loading }
	public static void Show(AdType type) { Console.WriteLine("ad: ADG rectangle show " + type); }
	public static void Hide() { Console.WriteLine("ad: ADG rectangle hide"); }
}

public static class AdGame
{
	public static void Show() { Console.WriteLine("ad: game show"); }
	public static void Hide() { Console.WriteLine("ad: game hide"); }
}

/// <summary>
/// The video ad: Load marks an ad loaded in the next frame and answers CB_Load; Show plays a 3 second video to the end,
/// answering CB_Start, then CB_Complete and CB_Close, each sent to Obj.
/// </summary>
public class AdstirManager : Singleton<AdstirManager>
{
	public GameObject Obj { get; set; }
	public bool IsLoad { get; private set; }

	public void Load()
	{
		Console.WriteLine("ad: video load");
		StartCoroutine(Loaded());
	}

	private IEnumerator Loaded()
	{
		yield return null;
		IsLoad = true;
		Send("CB_Load");
	}

	public void Show()
	{
		Console.WriteLine("ad: video show");
		IsLoad = false;
		StartCoroutine(Play());
	}

	private IEnumerator Play()
	{
		Send("CB_Start");
		for (float t = 0; t < 3; t += Time.deltaTime) yield return null;
		Console.WriteLine("ad: video watched");
		Send("CB_Complete");
		Send("CB_Close");
	}

	private void Send(string method)
	{
		if (Obj != null) Obj.SendMessage(method);
	}
}

namespace NendUnityPlugin.AD
{
	/// <summary>The interstitial SDK's object: Instance is set in Awake and kept across scenes.</summary>
	public class NendAdInterstitial : MonoBehaviour
	{
		public static NendAdInterstitial Instance { get; private set; }

		private void Awake()
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
}
